// Stand-in for PCLStorage (no registry serves it): LocalStorage is the folder that
// Environment.SpecialFolder.LocalApplicationData names (XDG_DATA_HOME on Linux).
using System;

namespace PCLStorage
{
	public class FileSystem
	{
		public static FileSystem Current { get; } = new FileSystem();

		public IFolder LocalStorage
		{
			get { return new FileSystemFolder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create)); }
		}
	}
}
