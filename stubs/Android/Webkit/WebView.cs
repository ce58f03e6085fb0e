// Stand-in for Android's WebView: a page load is posted on the main looper, starts (and may be stopped
// there), then finishes: file:///android_asset/ is read from the head's Assets; anything else fails. A script
// is evaluated (shown as a line) when JavaScript is on.
using System;
using System.IO;

namespace Android.Webkit
{
	public class WebView
	{
		const string assets = "/android_asset/";
		internal Func<string, bool> Starting; //true stops the load
		internal Action<string, bool> Finished;

		public WebSettings Settings { get; } = new WebSettings();

		public string Url { get; private set; }

		public void LoadUrl(string url)
		{
			Phone.Post(() =>
			{
				if (Starting(url))
				{
					return;
				}
				Phone.Post(() =>
				{
					bool loaded = url.StartsWith("file://" + assets) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", new Uri(url).LocalPath.Substring(assets.Length)));
					Url = loaded ? url : Url;
					Phone.Show((loaded ? "page shown: " : "page failed: ") + url);
					Finished(url, loaded);
				});
			});
		}

		public void EvaluateJavascript(string script, IValueCallback resultCallback)
		{
			if (Settings.JavaScriptEnabled)
			{
				Phone.Show("script evaluated: " + script);
			}
		}
	}
}
