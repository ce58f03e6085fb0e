// Stand-in for Android's Bundle (an activity's saved state).
namespace Android.OS
{
	public class Bundle
	{
	}
}
