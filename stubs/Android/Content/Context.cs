// Stand-in for Android's Context: the package that the head's manifest names, and starting an activity
// (on the main looper) or a share chooser (shown as a line).
using System;
using System.IO;
using System.Xml.Linq;

namespace Android.Content
{
	public class Context
	{
		internal static readonly XElement Manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));

		public Context ApplicationContext
		{
			get { return App.Application.Context; }
		}

		public string PackageName
		{
			get { return (string)Manifest.Attribute("package"); }
		}

		public void StartActivity(Intent intent)
		{
			if (intent.Component == null)
			{
				Phone.Show("share chooser: " + intent);
				return;
			}
			Phone.Post(() =>
			{
				Phone.Activity = (App.Activity)Activator.CreateInstance(intent.Component);
				Phone.Activity.Create();
			});
		}
	}
}
