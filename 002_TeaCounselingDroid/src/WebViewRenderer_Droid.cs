/*
 * Replaces the Android renderer for every Xamarin.Forms WebView, turning on JavaScript, DOM
 * storage and file and content access, so pages loaded from file URLs such as the bundled assets
 * can run scripts and reach other local files.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using TeaCounseling.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(WebViewRenderer_Droid))]

namespace TeaCounseling.Droid
{
    public class WebViewRenderer_Droid : WebViewRenderer
    {

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            // There is no native view to configure when the element is being detached.
            if (Control == null)
            {
                return;
            }

            Control.Settings.DomStorageEnabled = true;
            Control.Settings.JavaScriptEnabled = true;

            Control.Settings.AllowFileAccessFromFileURLs = true;
            Control.Settings.AllowUniversalAccessFromFileURLs = true;
            Control.Settings.AllowContentAccess = true;
            Control.Settings.AllowFileAccess = true;
            Control.Settings.UseWideViewPort = true;
            Control.Settings.LoadWithOverviewMode = true;

        }

        /// <summary>
        /// Runs the script in the current page and discards its result; it needs Control to exist,
        /// so it must not be called before the renderer has attached.
        /// </summary>
        public void CallJs(string js)
        {
            Control.EvaluateJavascript(js, null);
        }
    }
}
