// Stand-in for PCLStorage (no registry serves it): a file, with the members the project calls.
using System.Threading.Tasks;

namespace PCLStorage
{
	public interface IFile
	{
		Task<string> ReadAllTextAsync();

		Task WriteAllTextAsync(string contents);
	}
}
