// Stand-in for Android's WebSettings.
namespace Android.Webkit
{
	public class WebSettings
	{
		/// <summary>
		/// Values are only stored; of these, the WebView here reads just JavaScriptEnabled.
		/// </summary>
		public bool AllowContentAccess, AllowFileAccess, AllowFileAccessFromFileURLs, AllowUniversalAccessFromFileURLs,
			DomStorageEnabled, JavaScriptEnabled, LoadWithOverviewMode, UseWideViewPort;
	}
}
