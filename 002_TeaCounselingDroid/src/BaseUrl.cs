/*
 * Android side of IBaseUrl, registered with the Xamarin.Forms dependency service so shared code
 * can ask for the file URLs of the HTML pages bundled as app assets: a login page and a result
 * page with _EN and _CH variants.
 */
using System.IO;
using System.Web;

[assembly: Xamarin.Forms.Dependency(typeof(TeaCounseling.Droid.BaseUrl))]

namespace TeaCounseling.Droid
{
    public class BaseUrl : IBaseUrl
    {
        public string GetLoginURL()
        {
            return "file:///android_asset/Counseling_HTMLandCSS/login.html";
        }

        public string GetCheckSheetURL()
        {
            return "file:///android_asset/Counseling_HTMLandCSS/result.html";
        }

        /// <summary>
        /// Walks the tree depth-first by calling itself with each child's full path; nothing is
        /// collected or returned, and a missing path throws from GetFiles.
        /// </summary>
        public void GetSubFolder(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
            }
            DirectoryInfo[] subDirs = dir.GetDirectories();
            foreach (DirectoryInfo subDir in subDirs)
            {
                GetSubFolder(subDir.FullName);
            }
        }

        public string GetCheckSheetURL_EN()
        {
            return "file:///android_asset/Counseling_HTMLandCSS/result_en.html";
        }

        public string GetCheckSheetURL_CH()
        {
            return "file:///android_asset/Counseling_HTMLandCSS/result_ch.html";
        }
    }
}
