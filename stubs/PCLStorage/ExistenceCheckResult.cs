// Stand-in for PCLStorage (no registry serves it): what CheckExistsAsync finds.
namespace PCLStorage
{
	public enum ExistenceCheckResult
	{
		NotFound,
		FileExists,
		FolderExists
	}
}
