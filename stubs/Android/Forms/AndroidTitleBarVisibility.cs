// Stand-in for Xamarin.Forms' Android platform: whether the title bar shows.
namespace Xamarin.Forms
{
	public enum AndroidTitleBarVisibility
	{
		Default,
		Never
	}
}
