// Stand-in for PCLStorage (no registry serves it): a file on this machine's disk.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
	public class FileSystemFile : IFile
	{
		readonly string path;

		public FileSystemFile(string path)
		{
			this.path = path;
		}

		public Task<string> ReadAllTextAsync()
		{
			return Task.FromResult(File.ReadAllText(path));
		}

		public Task WriteAllTextAsync(string contents)
		{
			File.WriteAllText(path, contents);
			return Task.CompletedTask;
		}
	}
}
