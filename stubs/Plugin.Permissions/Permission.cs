// Stand-in for Plugin.Permissions (no registry serves it): the permissions the project asks for.
namespace Plugin.Permissions.Abstractions
{
	public enum Permission
	{
		Storage
	}
}
