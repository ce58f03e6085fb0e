// The start: a stand-in Android device (none exists here). It launches the app's MainLauncher activity and
// prints a line for each thing a person sees. It reads a line for each thing the person does once the
// screen has settled: a URL, or a path relative to the page shown (following a link or submitting a
// form), or back. Started as `Device refuse`, it refuses permission requests.
using System;
using System.Linq;
using System.Reflection;
using Android;
using Android.App;
using Android.Content;

Phone.RefusePermissions = args.Contains("refuse");
Phone.Start();
Type launcher = Assembly.Load("TeaCounselingDroid").GetTypes().First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Phone.Post(() => Application.Context.StartActivity(new Intent(Application.Context, launcher)));
for (string line; ; )
{
	Phone.WaitIdle();
	if ((line = Console.ReadLine()?.Trim()) == null)
	{
		break;
	}
	Phone.Show("> " + line);
	Phone.Post(() =>
	{
		if (line == "back")
		{
			Phone.Activity.OnBackPressed();
		}
		else
		{
			Phone.WebView.LoadUrl(new Uri(new Uri(Phone.WebView.Url ?? "file:///"), line).AbsoluteUri);
		}
	});
}
