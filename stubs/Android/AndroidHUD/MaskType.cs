// Stand-in for AndHUD (no registry serves it): what the HUD puts behind it.
namespace AndroidHUD
{
	public enum MaskType
	{
		Black
	}
}
