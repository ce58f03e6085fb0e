// Stand-in for Android's screen orientations.
namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Portrait = 1
	}
}
