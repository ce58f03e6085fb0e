// Stand-in for Android's BuildVersionCodes: the API levels the head compares with.
namespace Android.OS
{
	public enum BuildVersionCodes
	{
		N = 24,
		P = 28
	}
}
