/*
 * Keeps sign-in and device state in static fields that every page shares. ConstantStrings reads
 * LangType from here.
 */
using System;
using Xamarin.Forms;

namespace TeaCounseling
{
	public static class DeviceInfo
	{
		public static int LoginState;
		public static int LangType; //認証時に選んだ言語（1 日本語、2 English、3 中文）
		public static DateTime LastConnectTime; //最終認証日時
		public static string DeviceID;
		public static string DeviceName;
		public static string TrueID = "fjaiawjbo91m8vsdmz8wae"; //一度も認証していない端末の印
		public static string TruePassword;

		public static int DeviceType
		{
			// Device.OS, cast to its enum number.
			get { return (int)Device.OS; }
		}
	}
}
