/*
 * A view model class with no members, so it holds no state.
 */
namespace TeaCounseling
{
	public class WebPageViewModel
	{
	}
}
