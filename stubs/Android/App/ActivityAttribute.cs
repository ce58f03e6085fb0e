// Stand-in for Xamarin.Android's [Activity]: the device launches the one with MainLauncher = true.
using System;
using Android.Content.PM;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public ConfigChanges ConfigurationChanges;
		public string Icon, Theme;
		public bool MainLauncher, NoHistory;
		public ScreenOrientation ScreenOrientation;
	}
}
