// Stand-in for Android's Environment: the external storage is the folder sdcard in
// LocalApplicationData, with its Download folder.
using System.IO;

namespace Android.OS
{
	public static class Environment
	{
		public const string DirectoryDownloads = "Download";

		public static Java.IO.File ExternalStorageDirectory
		{
			get
			{
				string root = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create), "sdcard");
				Directory.CreateDirectory(Path.Combine(root, DirectoryDownloads));
				return new Java.IO.File(root);
			}
		}
	}
}
