// Stand-in for Android's answers to a permission request.
namespace Android.Content.PM
{
	public enum Permission
	{
		Denied = -1,
		Granted = 0
	}
}
