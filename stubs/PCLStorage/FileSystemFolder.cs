// Stand-in for PCLStorage (no registry serves it): a folder on this machine's disk.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
	public class FileSystemFolder : IFolder
	{
		readonly string path;

		public FileSystemFolder(string path)
		{
			this.path = path;
		}

		public Task<ExistenceCheckResult> CheckExistsAsync(string name)
		{
			string target = Path.Combine(path, name);
			return Task.FromResult(File.Exists(target) ? ExistenceCheckResult.FileExists
				: Directory.Exists(target) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound);
		}

		public Task<IFolder> GetFolderAsync(string name)
		{
			string target = Path.Combine(path, name);
			if (!Directory.Exists(target))
			{
				throw new DirectoryNotFoundException(target);
			}
			return Task.FromResult<IFolder>(new FileSystemFolder(target));
		}

		public Task<IFolder> CreateFolderAsync(string name, CreationCollisionOption option)
		{
			// The option is ignored and an existing folder is opened, even for ReplaceExisting,
			// which in PCLStorage deletes and recreates it.
			return Task.FromResult<IFolder>(new FileSystemFolder(Directory.CreateDirectory(Path.Combine(path, name)).FullName));
		}

		public Task<IFile> GetFileAsync(string name)
		{
			string target = Path.Combine(path, name);
			if (!File.Exists(target))
			{
				throw new FileNotFoundException(target);
			}
			return Task.FromResult<IFile>(new FileSystemFile(target));
		}

		public Task<IFile> CreateFileAsync(string name, CreationCollisionOption option)
		{
			string target = Path.Combine(path, name);
			if (option == CreationCollisionOption.ReplaceExisting || !File.Exists(target))
			{
				File.WriteAllText(target, "");
			}
			return Task.FromResult<IFile>(new FileSystemFile(target));
		}
	}
}
