/*
 * Hosts the Xamarin.Forms app in an Android activity locked to portrait. On creation it
 * initializes Forms, hides the title bar and stores itself in a static context. It then copies the
 * device model and serial into DeviceInfo before loading App. DisplayHUD uses that static context
 * to show or dismiss a modal overlay, so it works only after OnCreate has run. Permission results
 * are forwarded to the Permissions plugin.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using Plugin.Permissions;
using Xamarin.Forms;
using Android.Graphics.Drawables;
using Android;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using System;
using Android.Content;
using System.Web;
using TeaCounseling;
using AndroidHUD;

namespace TeaCounseling.Droid
{
	[Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, MainLauncher = false,ScreenOrientation=ScreenOrientation.Portrait)]
	public class MainActivity : Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        public static Context MyContext;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// Forms must be initialized before LoadApplication creates App and its pages.
			Xamarin.Forms.Forms.Init(this, bundle);

			Xamarin.Forms.Forms.SetTitleBarVisibility(AndroidTitleBarVisibility.Never);
            MyContext = this;
            DeviceInfo.DeviceName = Android.OS.Build.Model;
            DeviceInfo.DeviceID = Android.OS.Build.Serial;
            LoadApplication(new App());

        }
        public static void DisplayHUD(bool isVisible, string text = null)
        {
            if (isVisible)
                AndHUD.Shared.Show(MyContext, text,  - 1, MaskType.Black);
            else
               AndHUD.Shared.Dismiss(null);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            System.Console.WriteLine("OnRequestPermissionsResult called ...");
            // Without this forwarding, permission requests made through the plugin would never
            // receive their result.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
