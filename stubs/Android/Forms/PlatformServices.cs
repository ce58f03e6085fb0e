// Stand-in for Xamarin.Forms' Android platform services: the main thread is the device's looper.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	class PlatformServices : IPlatformServices, ISystemResourcesProvider
	{
		public bool IsInvokeRequired => !Phone.OnLooper;

		public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

		public string RuntimePlatform => Device.Android;

		public void BeginInvokeOnMainThread(Action action)
		{
			Phone.Post(action);
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Phone.Post(async () =>
			{
				do
				{
					await Task.Delay(interval);
				} while (callback());
			});
		}

		public Assembly[] GetAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies();
		}

		public IResourceDictionary GetSystemResources()
		{
			// Empty, unlike Xamarin.Forms on Android, which supplies the system styles.
			return new ResourceDictionary();
		}

		/// <summary>
		/// These throw; Xamarin.Forms on Android gives a ticker, hashes, named sizes and colors,
		/// and streams.
		/// </summary>
		public Ticker CreateTicker() => throw new NotSupportedException();

		public string GetHash(string input) => throw new NotSupportedException();

		public string GetMD5Hash(string input) => throw new NotSupportedException();

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();

		public Color GetNamedColor(string name) => throw new NotSupportedException();

		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

		public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

		public void OpenUriAction(Uri uri) => throw new NotSupportedException();

		public void QuitApplication() => throw new NotSupportedException();

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
	}
}
