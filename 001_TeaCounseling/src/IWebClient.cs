/*
 * Callback-based HTTP client contract. The methods return void, so downloaded bytes, download
 * progress as a percentage and post results are reported through the three events. PostBytes sends
 * a named byte array with optional form fields and a file name that defaults to temp.mp4.
 */
using System;
using System.Collections.Generic;

namespace TeaCounseling
{
	public delegate void OnCompleteDownload(byte[] bytes);
	public delegate void OnDownloadProgressChanged(int percentage);
	public delegate void OnError(string message);
	public delegate void OnCompletePost(Object result);

	public interface IWebClient
	{
		event OnCompleteDownload OnCompleteDownloadEvent;
		event OnDownloadProgressChanged OnDownloadProgressChangedEvent;
		event OnCompletePost OnCompletePostEvent;

		void Download(string url);

		void PostBytes(string url,
					   string name,
					   byte[] byteArray,
		               Dictionary<string, string> DictionaryData = null,
					   string fileName = "temp.mp4");

		void PostAndGetBytes(string url,
		                     Dictionary<string, string> DictionaryData = null);
	}
}
