// Stand-in for the Android device itself (none exists here): its main looper thread with a
// SynchronizationContext, its screen as printed lines, the activity on top, the WebView shown, and the
// person's answer to a permission request (granted unless RefusePermissions).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using Android.Webkit;
using Plugin.Permissions;

namespace Android
{
	public class Phone : SynchronizationContext
	{
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		static readonly Thread looper = new Thread(Loop) { IsBackground = true };
		static int busy; //looper work, async void calls and HTTP requests under way
		public static App.Activity Activity;
		public static WebView WebView;
		public static bool RefusePermissions;

		public static void Start()
		{
			CrossPermissions.Current = PermissionsImplementation.Current;
			ActivitySource.AddActivityListener(new ActivityListener
			{
				ShouldListenTo = source => source.Name == "System.Net.Http",
				Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.PropagationData,
				ActivityStarted = request => Interlocked.Increment(ref busy),
				ActivityStopped = request => Interlocked.Decrement(ref busy)
			});
			looper.Start();
		}

		static void Loop()
		{
			SetSynchronizationContext(new Phone());
			foreach (Action action in queue.GetConsumingEnumerable())
			{
				action();
				Interlocked.Decrement(ref busy);
			}
		}

		internal static bool OnLooper
		{
			get { return Thread.CurrentThread == looper; }
		}

		public static void Post(Action action)
		{
			Interlocked.Increment(ref busy);
			queue.Add(action);
		}

		public static void Show(string line)
		{
			Console.WriteLine(line);
		}

		//what a person does when the screen has settled: nothing under way for 1.5 s
		public static void WaitIdle()
		{
			for (int quiet = 0; quiet < 15; quiet = busy > 0 ? 0 : quiet + 1)
			{
				Thread.Sleep(100);
			}
		}

		public override void Post(SendOrPostCallback callback, object state)
		{
			Post(() => callback(state));
		}

		public override void OperationStarted()
		{
			Interlocked.Increment(ref busy);
		}

		public override void OperationCompleted()
		{
			Interlocked.Decrement(ref busy);
		}
	}
}
