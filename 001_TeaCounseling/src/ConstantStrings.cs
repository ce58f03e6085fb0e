/*
 * Returns each on-screen message in the language that DeviceInfo.LangType holds at the moment of
 * the call. A language chosen at sign-in shows on the next message asked for, with nothing to
 * rebuild.
 */
namespace TeaCounseling
{
	//画面に出す文言。DeviceInfo.LangType の言語で返す（1 日本語、2 English、3 中文、それ以外は日本語）
	public static class ConstantStrings
	{
		/// <summary>
		/// Example: with LangType 2, Authenticating() gives "Signing in..."; an unset LangType is 0
		/// and falls to the Japanese text.
		/// </summary>
		static string Text(string ja, string en, string ch)
		{
			switch (DeviceInfo.LangType)
			{
				case 2:
					return en;
				case 3:
					return ch;
				default:
					return ja;
			}
		}

		/// <summary>
		/// These are methods, not fields, so each call reads the current language.
		/// </summary>
		public static string OK() { return Text("OK", "OK", "確定"); }

		public static string Authenticating() { return Text("認証中...", "Signing in...", "認證中..."); }

		public static string AuthenticationError() { return Text("認証エラー", "Sign-in error", "認證錯誤"); }

		public static string IdOrPasswordErrorMessage() { return Text("IDまたはパスワードが正しくありません", "The ID or password is not correct.", "ID或密碼不正確"); }

		public static string CheckFirstRegistrationErrorMessage() { return Text("初回の認証にはインターネット接続が必要です", "The first sign-in needs an internet connection.", "首次認證需要網路連線"); }

		public static string ConfirmRegistrationInformationMesage() { return Text("登録情報の確認", "Check your registration", "確認註冊資訊"); }

		public static string CheckRegistrationMessage() { return Text("登録の有効期限切れ", "Registration expired", "註冊已過期"); }

		public static string CheckRegistrationErrorMessage() { return Text("インターネットに接続して、もう一度認証してください", "Connect to the internet and sign in again.", "請連接網路後重新認證"); }

		public static string DownloadMessage() { return Text("ダウンロード中...", "Downloading...", "下載中..."); }

		public static string DownloadErrorMessage() { return Text("ダウンロードに失敗しました", "The download failed.", "下載失敗"); }

		public static string RetyrMessage() { return Text("もう一度お試しください", "Please try again.", "請再試一次"); }
	}
}
