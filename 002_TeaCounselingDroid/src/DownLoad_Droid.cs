/*
 * Downloads a PDF over HTTP, saves it to the public Downloads folder under the URL-decoded name
 * and opens the system share chooser for it. Download starts GetByteCS.GetBytes, which shows the
 * HUD, fetches the bytes and hides the HUD, returning null on any failure. A continuation on that
 * task then checks the target path, writes the file and builds the share intent. Both a null
 * result and any exception while saving end in the same download error alert on the top page of
 * the navigation stack.
 */
using System;
using System.IO;
using System.Net.Http;
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using TeaCounseling.Droid;
using System.Threading.Tasks;
using System.Linq;
using Android.Net;
using Java.IO;
using Android.Support.V4.Content;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;
using System.Web;
using Xamarin.Forms.Internals;

[assembly: Dependency(typeof(DownLoad_Droid))]

namespace TeaCounseling.Droid
{
    public class DownLoad_Droid : IDownLoadService
    {
        public DownLoad_Droid()
        {
        }

        public async void Download(string url, string Name)
        {
            string mimeType = "application/pdf";
            var getByteTask = GetByteCS.GetBytes(url);
            // For example "a%20b.pdf" becomes "a b.pdf"; a '+' also becomes a space.
            string replaceName = HttpUtility.UrlDecode(Name);
            // The callback runs once the fetch task has finished, so GetResult inside it returns
            // at once without blocking.
            getByteTask.GetAwaiter().OnCompleted(async () =>
            {
                var result = getByteTask.GetAwaiter().GetResult();
                MainActivity.DisplayHUD(false);
                if (result != null)
                {
                    try
                    {
                        var path = Environment.ExternalStorageDirectory.AbsolutePath;
                        path = System.IO.Path.Combine(path, Android.OS.Environment.DirectoryDownloads);
                        // The trailing separator keeps a sibling folder such as "Download2" from
                        // passing the prefix check. A name like "../x.pdf" resolves outside
                        // Downloads and throws, which the catch turns into the error alert.
                        var basePath = System.IO.Path.GetFullPath(path).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                        var filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(path, replaceName));
                        if (!filePath.StartsWith(basePath, StringComparison.Ordinal))
                        {
                            throw new UnauthorizedAccessException();
                        }
                        var file = new Java.IO.File(filePath);
                        Uri contentUri = null;
                        if (Build.VERSION.SdkInt < BuildVersionCodes.N)
                        {
                            contentUri = Uri.FromFile(file);
                        }
                        else
                        {
                            contentUri = FileProvider.GetUriForFile(MainActivity.MyContext.ApplicationContext, MainActivity.MyContext.PackageName + ".fileprovider", file);
                        }
                        // WriteAllBytes replaces any existing file with the same name.
                        System.IO.File.WriteAllBytes(filePath, result);
                        Intent intent = new Intent(Intent.ActionSend);
                        intent.SetType(mimeType);
                        intent.PutExtra(Intent.ExtraStream, contentUri);
                        Intent chooserIntent = Intent.CreateChooser(intent, "PDF");
                        chooserIntent.SetFlags(ActivityFlags.ClearTop);
                        // NewTask is needed because the chooser is started from a context rather
                        // than from an activity.
                        chooserIntent.AddFlags(ActivityFlags.NewTask);
                        Xamarin.Forms.Forms.Context.StartActivity(chooserIntent);
                    }
                    catch (Exception e)
                    {
                        await Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Last().DisplayAlert(ConstantStrings.DownloadErrorMessage(), null, ConstantStrings.OK());
                    }
                }
                else
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Last().DisplayAlert(ConstantStrings.DownloadErrorMessage(), null, ConstantStrings.OK());
                }

            });

        }
    }

    public static class GetByteCS
    {
        /// <summary>
        /// Returns null instead of throwing on any network or HTTP error, and hides the HUD on both
        /// paths.
        /// </summary>
        public static async Task<byte[]> GetBytes(string url)
        {
            MainActivity.DisplayHUD(true, ConstantStrings.DownloadMessage());
            using (var client = new HttpClient())
            {
                try
                {
                    var bytes = await client.GetByteArrayAsync(url);

                    MainActivity.DisplayHUD(false);
                    return bytes;
                }
                catch (Exception e)
                {
                    MainActivity.DisplayHUD(false);
                    return null;
                }
            }
        }
    }
}
