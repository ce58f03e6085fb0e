// Stand-in for Android's Activity: created on the main looper; Back closes it.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
	public class Activity : Context
	{
		internal void Create()
		{
			OnCreate(null);
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
		}

		public virtual void OnBackPressed()
		{
			Phone.Show("closed: " + GetType().Name);
		}
	}
}
