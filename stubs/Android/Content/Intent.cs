// Stand-in for Android's Intent: an activity to start, or a file to share through a chooser.
using System;

namespace Android.Content
{
	public class Intent
	{
		public const string ActionSend = "android.intent.action.SEND";
		public const string ExtraStream = "android.intent.extra.STREAM";
		internal readonly Type Component;
		readonly string action;
		string type, title, extra;
		Intent target;

		public Intent(Context context, Type type)
		{
			Component = type;
		}

		public Intent(string action)
		{
			this.action = action;
		}

		public static Intent CreateChooser(Intent target, string title)
		{
			return new Intent("android.intent.action.CHOOSER") { target = target, title = title };
		}

		public Intent SetType(string type)
		{
			this.type = type;
			return this;
		}

		public Intent PutExtra(string name, Net.Uri value)
		{
			extra = name + "=" + value;
			return this;
		}

		/// <summary>
		/// Flags are dropped here, unlike Android, where SetFlags replaces the flags and AddFlags
		/// adds to them.
		/// </summary>
		public Intent SetFlags(ActivityFlags flags)
		{
			return this;
		}

		public Intent AddFlags(ActivityFlags flags)
		{
			return this;
		}

		public override string ToString()
		{
			return target == null ? action + " " + type + " " + extra : title + ": " + target;
		}
	}
}
