// Stand-in for Android's Application: the app's context.
namespace Android.App
{
	public class Application : Android.Content.Context
	{
		public static Android.Content.Context Context { get; } = new Application();
	}
}
