// Stand-in for Java's File.
namespace Java.IO
{
	public class File
	{
		public File(string path)
		{
			AbsolutePath = System.IO.Path.GetFullPath(path);
		}

		public string AbsolutePath { get; }
	}
}
