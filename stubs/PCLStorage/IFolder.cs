// Stand-in for PCLStorage (no registry serves it): a folder, with the members the project calls.
using System.Threading.Tasks;

namespace PCLStorage
{
	public interface IFolder
	{
		Task<ExistenceCheckResult> CheckExistsAsync(string name);

		Task<IFolder> GetFolderAsync(string name);

		Task<IFolder> CreateFolderAsync(string name, CreationCollisionOption option);

		Task<IFile> GetFileAsync(string name);

		Task<IFile> CreateFileAsync(string name, CreationCollisionOption option);
	}
}
