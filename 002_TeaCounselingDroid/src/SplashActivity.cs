/*
 * Launcher activity that shows the splash theme, waits about one second and then starts
 * MainActivity. NoHistory keeps it off the back stack, so Back never returns to it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace TeaCounseling.Droid
{
    [Activity(Theme = "@style/MyTheme.Splash", Icon = "@drawable/icon", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Action action = delegate
            {
                // The delay runs on a pool thread so OnCreate returns at once. The continuation
                // uses the synchronization context captured in OnCreate, so StartActivity runs on
                // the UI thread.
                System.Threading.Tasks.Task LoadTask = new System.Threading.Tasks.Task(() =>
                {
                    System.Threading.Tasks.Task.Delay(1000).Wait();
                });
                //繼續工作
                LoadTask.ContinueWith(t =>
                {
                    StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());

                LoadTask.Start();
            };
            action.Invoke();
        }
    }
}
