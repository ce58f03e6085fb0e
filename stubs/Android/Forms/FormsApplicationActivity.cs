// Stand-in for Xamarin.Forms' Android FormsApplicationActivity: LoadApplication puts the app's pages on
// the device, answers each alert by pressing its button and attaches the registered renderer to the
// WebView of each page; Back goes to the app's pages first.
using System;
using Android;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsApplicationActivity : global::Android.App.Activity
	{
		Application application;

		protected void LoadApplication(Application application)
		{
			this.application = application;
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
			{
				Phone.Show("alert: " + alert.Title + " / " + alert.Message + " [" + alert.Cancel + "]");
				Phone.Post(() => alert.SetResult(false));
			});
			foreach (Page page in application.MainPage.Navigation.NavigationStack.Prepend(application.MainPage))
			{
				page.IsPlatformEnabled = true;
				if (page is ContentPage content && content.Content is WebView view)
				{
					((WebViewRenderer)Activator.CreateInstance(Registrar.Registered.GetHandlerType(typeof(WebView)))).SetElement(view);
				}
			}
		}

		public override void OnBackPressed()
		{
			if (!application.MainPage.SendBackButtonPressed())
			{
				base.OnBackPressed();
			}
		}
	}
}
