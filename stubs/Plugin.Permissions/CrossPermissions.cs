// Stand-in for Plugin.Permissions (no registry serves it): the platform's implementation, which the
// platform sets when the app's process starts.
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions
{
	public static class CrossPermissions
	{
		public static IPermissions Current { get; set; }
	}
}
