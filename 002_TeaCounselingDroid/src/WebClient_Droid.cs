/*
 * Android side of IWebClient, offering three network calls whose results arrive through events,
 * not return values. Download reports progress and then the bytes, PostBytes sends a multipart
 * form and reports the response text, and PostAndGetBytes sends a URL-encoded form and reports the
 * response bytes. Failures raise the completion event with null, so handlers must be attached
 * before calling.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using TeaCounseling;
using TeaCounseling.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(WebClient_Droid))]

namespace TeaCounseling.Droid
{
    public class WebClient_Droid : IWebClient
    {
        public WebClient_Droid()
        {
        }
        public event OnCompleteDownload OnCompleteDownloadEvent;
        public event OnCompletePost OnCompletePostEvent;
        public event OnDownloadProgressChanged OnDownloadProgressChangedEvent;

        public void Download(string url)
        {
            using (var webClient = new WebClient())
            {
                Uri uri = new Uri(url);
                webClient.DownloadProgressChanged += (sender, e) =>
                {
                    OnDownloadProgressChangedEvent(e.ProgressPercentage);
                };
                webClient.DownloadDataCompleted += (sender, e) =>
                {
                    // The result is null when the download failed or was cancelled.
                    OnCompleteDownloadEvent.Invoke(e.Error == null && !e.Cancelled ? e.Result : null);

                };
                webClient.DownloadDataAsync(uri);

            }
        }

        public async void PostBytes(string url, string name, byte[] byteArray, Dictionary<string, string> DictionaryData = null, string fileName = "temp.mp4")
        {
            using (var client = new HttpClient())
            {
                using (var multi = new MultipartFormDataContent())
                {
                    try
                    {
                        // Each entry becomes a text part named by its key.
                        if (DictionaryData != null)
                        {
                            foreach (KeyValuePair<string, string> kvp in DictionaryData)
                            {
                                multi.Add(new StringContent(kvp.Value), kvp.Key);
                            }
                        }

                        // The file part is named by name and sent with fileName, "temp.mp4" by
                        // default. With no bytes, only the text fields are posted.
                        if (byteArray != null)
                        {
                            var byteArrayContent = new ByteArrayContent(byteArray);
                            multi.Add(byteArrayContent, name, fileName);
                        }

                        var result = await client.PostAsync(url, multi);
                        var res = await result.Content.ReadAsStringAsync();
                        // Without a subscriber the response is dropped. A non-success HTTP status
                        // does not throw, so its body is still reported.
                        if (OnCompletePostEvent != null)
                        {
                            OnCompletePostEvent(res);
                        }

                    }
                    catch
                    {
                        OnCompletePostEvent?.Invoke(null);
                    }
                }
            }
        }

        public async void PostAndGetBytes(string url, Dictionary<string, string> DictionaryData = null)
        {
            // A null dictionary posts an empty form body.
            var content = new FormUrlEncodedContent(DictionaryData ?? new Dictionary<string, string>());

            using (var client = new HttpClient())
            {
                try
                {
                    var result = await client.PostAsync(url, content);

                    //讀取回傳resopnse 內容
                    var data = await result.Content.ReadAsByteArrayAsync();

                    if (OnCompletePostEvent != null)
                    {

                        // The same event that PostBytes raises with a string is raised here with
                        // the raw byte array.
                        OnCompletePostEvent(data);

                    }

                }
                catch
                {
                    OnCompletePostEvent?.Invoke(null);
                }
            }
        }
    }
}
