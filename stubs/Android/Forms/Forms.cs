// Stand-in for Xamarin.Forms' Android platform: Init sets the platform services and registers the
// [ExportRenderer] and [Dependency] attributes through Xamarin.Forms' Registrar.
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(WebViewRenderer))]

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static Context Context { get; private set; }

		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
			var services = new PlatformServices();
			Device.PlatformServices = services;
			DependencyService.RegisterSingleton<ISystemResourcesProvider>(services);
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
		}

		public static void SetTitleBarVisibility(AndroidTitleBarVisibility visibility)
		{
		}
	}
}
