/*
 * Lets shared code show or hide the progress HUD, which the dependency service routes to
 * MainActivity.DisplayHUD.
 */
[assembly: Xamarin.Forms.Dependency(typeof(TeaCounseling.Droid.DisplayProgress))]

namespace TeaCounseling.Droid
{
    public class DisplayProgress : IDisplayProgressHUD
    {
        public void DisplayProgressHUD(bool visible, string text = null)
        {
            MainActivity.DisplayHUD(visible, text);
        }
    }
}
