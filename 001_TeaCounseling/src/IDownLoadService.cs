/*
 * Platform service that downloads a URL under a given file name.
 */
namespace TeaCounseling
{
    public interface IDownLoadService
    {

        void Download(string url, string name);
    }
}
