// Stand-in for PCLStorage (no registry serves it): what a create call does with a name that is taken.
namespace PCLStorage
{
	public enum CreationCollisionOption
	{
		ReplaceExisting = 1,
		OpenIfExists = 3
	}
}
