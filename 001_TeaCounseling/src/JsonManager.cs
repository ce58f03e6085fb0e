/*
 * Downloads the chart data and saves it to local storage as a script that defines chart_data.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using PCLStorage;

namespace TeaCounseling
{
	public static class JsonManager
	{
		//チャートのデータを取得して、ReadJS が読むファイルに保存する。失敗した時は前のものを残す
		public static async Task GetJsonAndSave()
		{
			try
			{
				string body;
				using (var client = new HttpClient())
				{
					// Any network or HTTP error throws here and ends in the empty catch, so no
					// file is written.
					body = await client.GetStringAsync(CommunicationManager.ServerURL + "/api/1/chart.php");
				}
				if (string.IsNullOrEmpty(body))
				{
					return;
				}
				IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("CacheData", CreationCollisionOption.OpenIfExists);
				IFolder subfolder = await folder.CreateFolderAsync("JS_Download", CreationCollisionOption.OpenIfExists);
				IFile file = await subfolder.CreateFileAsync("ChartJS.txt", CreationCollisionOption.ReplaceExisting);
				// The body is wrapped as an assignment, so loading the file as a script sets the
				// variable: a body of [1,2] is saved as var chart_data = [1,2];
				await file.WriteAllTextAsync("var chart_data = " + body + ";");
			}
			catch (Exception)
			{
			}
		}
	}
}
