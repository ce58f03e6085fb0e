/*
 * Saves any value as JSON text under a key and loads it back, one file per key in the CacheData
 * folder of local storage. A read finds what the last write under the same key stored.
 */
using System.Threading.Tasks;

using Newtonsoft.Json;
using PCLStorage;

namespace TeaCounseling
{
	//CacheData フォルダに JSON で保存する
	public static class FileManager
	{
		public static async Task CacheWriteAsync<T>(string key, T value)
		{
			IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("CacheData", CreationCollisionOption.OpenIfExists);
			// ReplaceExisting, so each write discards the older file for that key.
			IFile file = await folder.CreateFileAsync(key + ".json", CreationCollisionOption.ReplaceExisting);
			await file.WriteAllTextAsync(JsonConvert.SerializeObject(value));
		}

		public static async Task<T> CacheReadAsync<T>(string key)
		{
			IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("CacheData", CreationCollisionOption.OpenIfExists);
			if (await folder.CheckExistsAsync(key + ".json") != ExistenceCheckResult.FileExists)
			{
				// With no file, the result is default(T): null for a class, 0 for an int.
				return default(T);
			}
			IFile file = await folder.GetFileAsync(key + ".json");
			return JsonConvert.DeserializeObject<T>(await file.ReadAllTextAsync());
		}
	}
}
