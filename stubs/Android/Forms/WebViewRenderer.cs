// Stand-in for Xamarin.Forms' Android WebViewRenderer: its Android WebView loads the element's Source,
// raises Navigating when a page starts and Navigated when it finishes, and has it evaluate scripts.
using Android;

namespace Xamarin.Forms.Platform.Android
{
	public class WebViewRenderer
	{
		public global::Android.Webkit.WebView Control { get; private set; }

		internal void SetElement(WebView element)
		{
			IWebViewController controller = element;
			Control = new global::Android.Webkit.WebView();
			Control.Starting = url =>
			{
				var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
				controller.SendNavigating(args);
				return args.Cancel;
			};
			Control.Finished = (url, loaded) => controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage,
				new UrlWebViewSource { Url = url }, url, loaded ? WebNavigationResult.Success : WebNavigationResult.Failure));
			element.EvalRequested += (sender, e) => Control.EvaluateJavascript(e.Script, null);
			element.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == WebView.SourceProperty.PropertyName)
				{
					Load(element);
				}
			};
			OnElementChanged(new ElementChangedEventArgs<WebView>());
			Phone.WebView = Control;
			Load(element);
		}

		void Load(WebView element)
		{
			if (element.Source is UrlWebViewSource source)
			{
				Control.LoadUrl(source.Url);
			}
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<WebView> e)
		{
		}
	}
}
