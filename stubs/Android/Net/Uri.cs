// Stand-in for Android's Uri.
namespace Android.Net
{
	public class Uri
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		public static Uri Parse(string text)
		{
			return new Uri(text);
		}

		public static Uri FromFile(Java.IO.File file)
		{
			// The path goes in unencoded, unlike Android, which percent-encodes it.
			return new Uri("file://" + file.AbsolutePath);
		}

		public override string ToString()
		{
			return text;
		}
	}
}
