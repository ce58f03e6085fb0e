/*
 * Posts form fields to the server and returns the reply body, or null for any failure, so callers
 * check one value. Callers build the full URL from ServerURL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace TeaCounseling
{
	public static class CommunicationManager
	{
		//サービスのルート（TEACOUNSELING_SERVER があればそちら）
		public static readonly string ServerURL = Environment.GetEnvironmentVariable("TEACOUNSELING_SERVER") ?? "https://service.example";

		//フォームを POST して応答の本文を返す。通信できない時、エラーの時は null
		public static async Task<string> Post(string url, Dictionary<string, string> data)
		{
			try
			{
				// A new HttpClient is made for each call and disposed once the body is read.
				using (var client = new HttpClient())
				{
					var response = await client.PostAsync(url, new FormUrlEncodedContent(data));
					// A 404 or 500 reply gives null, just as a lost connection does.
					return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : null;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
