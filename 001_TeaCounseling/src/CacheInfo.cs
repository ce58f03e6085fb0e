/*
 * Mirrors the sign-in fields of DeviceInfo as a plain object, so they can be saved as JSON.
 */
using System;

namespace TeaCounseling
{
	//端末にキャッシュする認証情報
	public class CacheInfo
	{
		public DateTime LastConnectTime { get; set; }
		public string Id { get; set; }
		public string Password { get; set; }
		public int LangType { get; set; }
	}
}
