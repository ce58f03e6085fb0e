// Stand-in for Android's Build: the stand-in device's model, serial and API level.
namespace Android.OS
{
	public static class Build
	{
		public static readonly string Model = "Stand-in device";
		public static readonly string Serial = "STANDIN0001";

		public static class VERSION
		{
			public static readonly BuildVersionCodes SdkInt = BuildVersionCodes.P;
		}
	}
}
