/*
 * Starts the app with WebPage as the root of a navigation stack.
 */
using Xamarin.Forms;

namespace TeaCounseling
{
	public class App : Application
	{
		public App()
		{
			MainPage = new NavigationPage(new WebPage());
		}
	}
}
