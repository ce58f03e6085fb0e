// Stand-in for Plugin.Permissions (no registry serves it): the answers to a check or a request.
namespace Plugin.Permissions.Abstractions
{
	public enum PermissionStatus
	{
		Denied,
		Granted,
		Unknown
	}
}
