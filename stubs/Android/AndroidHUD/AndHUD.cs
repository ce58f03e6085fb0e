// Stand-in for AndHUD (no registry serves it): the progress HUD, shown as a line.
using Android;
using Android.Content;

namespace AndroidHUD
{
	public class AndHUD
	{
		bool shown;

		public static AndHUD Shared { get; } = new AndHUD();

		public void Show(Context context, string status, int progress, MaskType maskType)
		{
			shown = true;
			Phone.Show("HUD: " + status);
		}

		public void Dismiss(Context context)
		{
			if (shown)
			{
				Phone.Show("HUD hidden");
			}
			shown = false;
		}
	}
}
