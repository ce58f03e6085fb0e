// Stand-in for Android.Support.V4's FileProvider: a content URI for a file in the external storage,
// for an authority that the head's manifest declares.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;

namespace Android.Support.V4.Content
{
	public class FileProvider
	{
		public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
		{
			XName authorities = XName.Get("authorities", "http://schemas.android.com/apk/res/android");
			if (!Context.Manifest.Descendants("provider").Any(provider => (string)provider.Attribute(authorities) == authority))
			{
				throw new ArgumentException("No provider with authority " + authority);
			}
			string root = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
			return Android.Net.Uri.Parse("content://" + authority + "/" + Path.GetRelativePath(root, file.AbsolutePath));
		}
	}
}
