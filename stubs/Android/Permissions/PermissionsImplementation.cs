// Stand-in for Plugin.Permissions' Android side (no registry serves it): a request is put to the person
// on the device, whose answer reaches it only through the activity's OnRequestPermissionsResult.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Plugin.Permissions.Abstractions;
using AndroidPermission = Android.Content.PM.Permission;

namespace Plugin.Permissions
{
	public class PermissionsImplementation : IPermissions
	{
		readonly Dictionary<Permission, PermissionStatus> answers = new Dictionary<Permission, PermissionStatus>();
		TaskCompletionSource<Dictionary<Permission, PermissionStatus>> request;
		Permission[] asked;

		public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

		public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
		{
			// Gives the last answer recorded, or Denied if none; the plugin asks Android for the
			// current grant instead.
			return Task.FromResult(answers.TryGetValue(permission, out var status) ? status : PermissionStatus.Denied);
		}

		public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
		{
			// Always prompts, even for permissions already granted; the plugin returns those
			// without asking.
			asked = permissions;
			request = new TaskCompletionSource<Dictionary<Permission, PermissionStatus>>();
			Phone.Show("permission asked: " + string.Join(", ", permissions));
			AndroidPermission answer = Phone.RefusePermissions ? AndroidPermission.Denied : AndroidPermission.Granted;
			Phone.Post(() => Phone.Activity.OnRequestPermissionsResult(1, permissions.Select(p => p.ToString()).ToArray(), permissions.Select(p => answer).ToArray()));
			return request.Task;
		}

		public void OnRequestPermissionsResult(int requestCode, string[] permissions, AndroidPermission[] grantResults)
		{
			for (int i = 0; i < asked.Length; i++)
			{
				answers[asked[i]] = grantResults[i] == AndroidPermission.Granted ? PermissionStatus.Granted : PermissionStatus.Denied;
			}
			request.TrySetResult(asked.ToDictionary(p => p, p => answers[p]));
		}
	}
}
