/*
 * Hosts the app's web UI in a WebView and intercepts its navigations to handle login, downloads
 * and the yearly registration expiry natively. The constructor reads cached credentials into
 * DeviceInfo, attaches the Navigating and Navigated handlers, then loads the login page. A
 * navigation carrying id, password and language_type is cancelled, and PostInitialize
 * authenticates with the server instead. If the reply is empty or unreadable, LocalAuth checks
 * against the cached credentials. A dl_submit navigation starts a 20-second timeout; a later
 * file_rename navigation stops it and hands the file to the platform downloader. After every page
 * load, cached chart script text is evaluated in the page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

using Xamarin.Forms;
using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System.Runtime.CompilerServices;
using PCLStorage;
using System.Runtime.Versioning;

namespace TeaCounseling
{
	public partial class WebPage : ContentPage
	{
		WebPageViewModel thisVM;
		/// <summary>
		/// Query markers searched for in navigation URLs. Each value is the text between its marker
		/// and the next marker.
		/// </summary>
		const string id_string = @"?id=";
		const string pass_string = @"&password=";
		const string lang_string = @"&language_type=";
		const string print_string = @"&status=print"; 
		/// <summary>
		/// Separates the download URL, before this marker, from the requested file name, after it.
		/// </summary>
		const string pdf_string = @"&file_rename=";
        const string dl_submit = @"dl_submit";
        /// <summary>
        /// Codes carried as the single digit after language_type; they choose which check-sheet URL
        /// is loaded.
        /// </summary>
        const int Lang_JA = 1;
        const int Lang_EN = 2;
        const int Lang_CH = 3;

		const int timeout_interval = 20; //ダウンロードのタイムアウト時間（秒）

		/// <summary>
		/// The one-second timer callback returns Timer_Callback, so clearing it from the PDF branch
		/// stops the timer on its next tick.
		/// </summary>
		bool Timer_Callback;
		bool IsTimeOut;

		int timer; //ダウンロードのタイムアウトタイマー

		/// <summary>
		/// Handles filled in by ReadJS while it walks
		/// LocalStorage/CacheData/JS_Download/ChartJS.txt.
		/// </summary>
		IFolder subfolder;
		IFolder subsubfolder;
		IFolder folder;
		IFile file;

		string saved_data;

		public WebPage()
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);

			thisVM = (WebPageViewModel)this.BindingContext;

			// Runs after each page finishes loading. A result page hides the overlay, and the
			// cached chart script is evaluated again on every load.
			MainView.Navigated += (sender, e) =>{
				// ページ読み込み終わり(WebBrowserコントロールはページごとロードされる)
				var url = e.Url;
				if (url.Contains("result.html") || url.Contains("result_en.html") || url.Contains("result_ch.html")){
                    DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
				};

				SetJavaScript();

			};

			// Runs before each navigation. Branches are checked in order, and each one that
			// handles the URL cancels it and returns, so a dl_submit URL never reaches the PDF or
			// login parsing.
			MainView.Navigating +=  async (sender, e) => {
				string url = e.Url;

				// LoginState is 0 only while heading to the login page and 1 for any other URL.
				if (url.Contains("login.html"))
				{
					DeviceInfo.LoginState = 0;
				}
				else
				{
					DeviceInfo.LoginState = 1;
				}

				// Result pages are gated by CheckDate. If the last authentication is too old,
				// CheckDate cancels this navigation and the handler stops here.
				if (url.Contains("result.html") || url.Contains("result_en.html") || url.Contains("result_ch.html")){
				
					if (await CheckDate(e) == false)
					{
						return;
					}
				}

				#region 印刷押下
				if (url.Contains(dl_submit)){
					e.Cancel = true;

					timer = 0;
					Timer_Callback = true;
					Device.StartTimer(TimeSpan.FromSeconds(1), () =>
				   {
					   // Each tick adds one. After 20 ticks (about 20 s) without the PDF branch
					   // clearing Timer_Callback, the overlay is hidden, an alert is shown and the
					   // callback returns false, which ends the timer.
					   timer++;
					   IsTimeOut = timer >= timeout_interval;
					   if (IsTimeOut )
					   {
						   Timer_Callback = false;
						   DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
						   DisplayAlert(ConstantStrings.DownloadErrorMessage(), ConstantStrings.RetyrMessage(), ConstantStrings.OK());
						   timer = 0;
					   }
						return Timer_Callback;
				   });
					DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(true, ConstantStrings.DownloadMessage());
					return;
				}
				#endregion

				#region PDF印刷
				if (url.Contains(pdf_string))
				{
                    // Stops the dl_submit timeout timer on its next tick.
                    Timer_Callback = false;

                    // On Windows, the URL with the file_rename part cut off is opened outside the
                    // app rather than downloaded.
                    if (Device.OS == TargetPlatform.Windows)
                    {
                        e.Cancel = true;
                        string ios_url = url.Substring(0, url.IndexOf(pdf_string));
                        string pdf_date = url.Substring(url.IndexOf(pdf_string) + pdf_string.Length);
                        Device.OpenUri(new Uri(ios_url));

                        return;
                    }

					e.Cancel = true;

					// Example: base&file_rename=x%2Freport.pdf gives downloadUrl base, and
					// DownloadFileName turns the rest into report.pdf.
					string downloadUrl = url.Substring(0, url.IndexOf(pdf_string));
					string fileName = DownloadFileName(url.Substring(url.IndexOf(pdf_string) + pdf_string.Length));

					IsTimeOut = false;
					// Android needs storage permission first. If it is refused, the overlay is
					// hidden and nothing is downloaded.
					if(Device.RuntimePlatform == Device.Android)
						{
						if (await CallPermission())
						{
							DependencyService.Get<IDownLoadService>().Download(downloadUrl, fileName);
						}
						else
						{
							DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
						}
					}
                    else
                    {
                        DependencyService.Get<IDownLoadService>().Download(downloadUrl, fileName);
                    }     
					return;
				}
				#endregion

				#region 初回認証
				// First-login form submit. Example: ?id=abc&password=xyz&language_type=2 yields id
				// abc, password xyz and language 2. Only one character after language_type is
				// read, and int.Parse throws if that character is not a digit.
				if (url.Contains(id_string) && url.Contains(pass_string) && url.Contains(lang_string))
				{
					int idstart = url.IndexOf(id_string) + id_string.Length;
					int idend = url.IndexOf(pass_string);

					int pass_start = url.IndexOf(pass_string) + pass_string.Length;
					int pass_end = url.IndexOf(lang_string);

					int lang_str = url.IndexOf(lang_string) + lang_string.Length;
					string lang_num = url.Substring(lang_str, 1);
					DeviceInfo.LangType = int.Parse(lang_num); //次の起動のために認証時に選んだ言語を保存しておく

					// Adjacent markers (an empty value) or markers out of order (a negative
					// length) cancel the navigation and show the id/password alert.
					if (idend - idstart < 1 || pass_end - pass_start < 1)
					{
						e.Cancel = true;
                        DisplayAlert(ConstantStrings.IdOrPasswordErrorMessage(),null, ConstantStrings.OK());
						return;
					}

					string entried_id = url.Substring(idstart, idend - idstart);
					string pass = url.Substring(pass_start, pass_end - pass_start);

					if (entried_id == "" || pass == "")
						{
							return;
						}
					else
						{
							// The form navigation is cancelled because PostInitialize navigates to
							// the check sheet itself on success.
							e.Cancel = true;
							PostInitialize(url, entried_id, pass, int.Parse(lang_num));
						}
                    
				}
				#endregion
		    };

			//端末にキャッシュされている認証情報を読み込んでから、ログイン画面を表示する
			var cache = Task.Run(async () =>
			{
				// Blocking on Result keeps the constructor waiting until the cache is read, so
				// DeviceInfo is filled before the login page loads. A null cache leaves DeviceInfo
				// unchanged.
				return await LocalAuthentication();
			}).Result;
			if (cache != null)
			{
				DeviceInfo.TrueID = cache.Id;
				DeviceInfo.TruePassword = cache.Password;
				DeviceInfo.LastConnectTime = cache.LastConnectTime;
				DeviceInfo.LangType = cache.LangType;
			}
			// Set last, so the handlers above already see the first load.
			MainView.Source = DependencyService.Get<IBaseUrl>().GetLoginURL();
		}

        //最後の認証日付が今年度の開始日以前かどうかの検査
		async Task<bool> CheckDate(WebNavigatingEventArgs e){
			//４月一日を基準に一年後を期限にする
			DateTime StartOfTheYear = new DateTime(DateTime.Now.Year, 4, 1);
			// Before April, the current year began on April 1 of the previous year. A last
			// authentication on or before that moment counts as expired.
			if (DateTime.Now < StartOfTheYear)
			{
				StartOfTheYear = StartOfTheYear.AddYears(-1);
			}

			if (DeviceInfo.LastConnectTime <= StartOfTheYear){
				e.Cancel = true;
				await DisplayAlert(ConstantStrings.CheckRegistrationMessage(), ConstantStrings.CheckRegistrationErrorMessage(), ConstantStrings.OK());
				// After the alert, the view returns to the login page on the main thread.
				// Returning false tells the Navigating handler to stop.
				string loginUrl = DependencyService.Get<IBaseUrl>().GetLoginURL();

				Device.BeginInvokeOnMainThread(() =>
				{
					MainView.Source = loginUrl;
				});

				return false;
			}

			return true;

		}

		void SetJavaScript()
		{
			// Reads the script on a worker thread and blocks on Result. Null or empty text means
			// no script was saved, so nothing is evaluated.
			var res = Task.Run(async () =>
			 {
				return await ReadJS();

			 });
			//資料のダウンロードが完了しているようだったら、chart.jsを上書きする
			if(!string.IsNullOrEmpty(res.Result))
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					MainView.Eval(res.Result);
				});
				
			}
				
		}

		/// <summary>
		/// Checks that each level of CacheData/JS_Download/ChartJS.txt exists. Returns the file's
		/// text, or null when any level is missing or any step throws.
		/// </summary>
		public async Task<string> ReadJS()
		{
			try
			{
				folder = FileSystem.Current.LocalStorage;

				//フォルダはすでに存在しているかの検査をする
				var result = await folder.CheckExistsAsync("CacheData").ConfigureAwait(false);

				if (result == ExistenceCheckResult.FolderExists)
				{
					// すでにフォルダが存在する時
					subfolder = await folder.GetFolderAsync("CacheData").ConfigureAwait(false);

					if (await subfolder.CheckExistsAsync("JS_Download").ConfigureAwait(false) == ExistenceCheckResult.FolderExists)
					{//サブフォルダの存在が確認された時
						subsubfolder = await subfolder.GetFolderAsync("JS_Download").ConfigureAwait(false);
						if (await subsubfolder.CheckExistsAsync("ChartJS.txt").ConfigureAwait(false) == ExistenceCheckResult.FileExists)
						{//ファイルの存在が確認された時
							file = await subsubfolder.GetFileAsync("ChartJS.txt");
							saved_data = await file.ReadAllTextAsync().ConfigureAwait(false);
							return saved_data;
						}
					}
				}
			}
			catch (Exception e)
			{

			}

			return null;
		}
    

		//その端末にキャッシュされているデータを使って認証するメソッド
		async Task<CacheInfo> LocalAuthentication()
		{
             // The constructor treats a null result as no cached login.
             return await FileManager.CacheReadAsync<CacheInfo>("CacheData");

		}

		//サーバーに認証リクエストを送信する
        public async void PostInitialize(string url, string entried_id, string pass, int langId)
		{
            
            // The overlay is hidden on the failure paths below. On success it is left showing
            // while the check sheet loads.
            DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(true, ConstantStrings.Authenticating());
            var mydictionary = new Dictionary<string, string>(); //パラメータはDictionaryで指定
			mydictionary.Add("duid", DeviceInfo.DeviceID);
			mydictionary.Add("device_type_id", DeviceInfo.DeviceType.ToString());
			mydictionary.Add("device_name", DeviceInfo.DeviceName);
			mydictionary.Add("id", entried_id);
			mydictionary.Add("password", pass);
			mydictionary.Add("language_type", langId.ToString());

			try
			{
				var task = CommunicationManager.Post(CommunicationManager.ServerURL + "/api/1/login.php", mydictionary);
                var awaiter = task.GetAwaiter();

				//通信が終わった時に実行される
				awaiter.OnCompleted(async () =>
				{
					// An empty or whitespace reply is treated as no connection and falls back to
					// the cached credentials.
					if (string.IsNullOrWhiteSpace(awaiter.GetResult()))
					{
						
						LocalAuth(url, entried_id, pass, langId); //サーバーとの通信ができなかった時に読まれるメソッド
                        return;
					}

					LoginInfo login_info;
					try
					{
						login_info = JsonConvert.DeserializeObject<LoginInfo>(awaiter.GetResult());
					}
					catch (JsonException)
					{
						LocalAuth(url, entried_id, pass, langId); //応答が読めない時も通信できなかった時と同じく扱う
						return;
					}

					// All error fields are joined into one alert message; null fields add nothing
					// to the concatenation.
					string msg = login_info.error_msg
								 + login_info.id_error_msg
								 + login_info.password_error_msg
								 + login_info.device_name_error_msg
								 + login_info.device_type_id_error_msg
								 + login_info.duid_error_msg;


					// Status 1 is success. Any other status, including 2, hides the overlay and
					// shows the combined message.
					if (login_info.status == 1)
					{//認証に成功した時、認証情報をlocalStorageに保存する
						// Windows and Windows Phone get a fixed result page. Other platforms load
						// the check sheet for langId, and unknown codes use the Lang_JA sheet.
						if (Device.OS == TargetPlatform.WinPhone || Device.OS == TargetPlatform.Windows)//WP8はjsが読まれない
						{
							MainView.Source = "https://service.example/1.result.html";
						}
						else
						{
							//確認票の表示を言語によって変える
							switch (langId)
							{
								case Lang_JA:
									MainView.Source = DependencyService.Get<IBaseUrl>().GetCheckSheetURL();
									break;
								case Lang_EN:
									MainView.Source = DependencyService.Get<IBaseUrl>().GetCheckSheetURL_EN();
									break;
								case Lang_CH:
									MainView.Source = DependencyService.Get<IBaseUrl>().GetCheckSheetURL_CH();
									break;
								default:
									MainView.Source = DependencyService.Get<IBaseUrl>().GetCheckSheetURL();
									break;
							}
						}
						
						DeviceInfo.LoginState = 1; //認証に成功したらloginstateを変える 
						DeviceInfo.TrueID = entried_id;
						DeviceInfo.TruePassword = pass;
						DeviceInfo.LastConnectTime = DateTime.Now; //最終認証日時を記録する
						CacheInfo cacheInfo = new CacheInfo()
						{
							LastConnectTime = DateTime.Now, Id = entried_id, Password = pass,LangType = langId
						};
						// The constructor and LocalAuth read this cache later. The fresh
						// LastConnectTime restarts the yearly expiry.
						await FileManager.CacheWriteAsync("CacheData", cacheInfo);

					}
					else if (login_info.status == 2)
					{
						DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
						await DisplayAlert(ConstantStrings.AuthenticationError(), msg, ConstantStrings.OK());
					}
					else
					{
						DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
						await DisplayAlert(ConstantStrings.AuthenticationError(), msg, ConstantStrings.OK());
					}
                    // Runs after every parsed server reply, whether or not login succeeded. The
                    // LocalAuth fallbacks return before reaching it.
                    await JsonManager.GetJsonAndSave();
				});
			}
			catch (Exception e)
			{
				DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
			}


		}

		//サーバーとの通信に失敗した時にローカルに保存されている情報を使用して認証を行うメソッド
        async void LocalAuth(string url, string id, string password, int langType)
        {
			// When TrueID equals this fixed literal, the overlay is hidden and the
			// first-registration error is shown, with no local check.
			if (DeviceInfo.TrueID == "fjaiawjbo91m8vsdmz8wae")
				{
                	DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
                	await DisplayAlert(ConstantStrings.AuthenticationError(), ConstantStrings.CheckFirstRegistrationErrorMessage(),  ConstantStrings.OK());       

                	return;
				}

			//４月一日を基準に一年後を期限にする
			DateTime StartOfTheYear = new DateTime(DateTime.Now.Year, 4, 1);

			// Uses the same April 1 boundary as CheckDate: an offline login is refused when the
			// last online authentication is on or before it.
			if (DateTime.Now < StartOfTheYear)
			{
				StartOfTheYear = StartOfTheYear.AddYears(-1);
			}

			if (DeviceInfo.LastConnectTime <= StartOfTheYear)
			{
				DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
                await DisplayAlert(ConstantStrings.ConfirmRegistrationInformationMesage(), ConstantStrings.CheckRegistrationErrorMessage(), ConstantStrings.OK());
                    
				return;
			}

			// Offline success requires both values to match the cached ones exactly. The rewritten
			// cache keeps the old LastConnectTime, so offline logins never push back the expiry.
			if (id == DeviceInfo.TrueID && password == DeviceInfo.TruePassword)
			{
				//一度認証できている場合のみlocalstorageに認証情報が格納されているので、それが入っているかどうかの検査
				CacheInfo cacheInfo = new CacheInfo()
				{
					LastConnectTime = DeviceInfo.LastConnectTime, Id = DeviceInfo.TrueID, Password = DeviceInfo.TruePassword
				};

				//確認票の表示を言語によって変える
				switch (langType)
				{
					case Lang_JA:
						MainView.Source = DependencyService.Get<IBaseUrl>().GetCheckSheetURL();
						cacheInfo.LangType = Lang_JA;
						break;
					case Lang_EN:
						MainView.Source = DependencyService.Get<IBaseUrl>().GetCheckSheetURL_EN();
						cacheInfo.LangType = Lang_EN;
						break;
					case Lang_CH:
						MainView.Source = DependencyService.Get<IBaseUrl>().GetCheckSheetURL_CH();
						cacheInfo.LangType = Lang_CH;
						break;
					// An unknown code loads the Lang_JA sheet and leaves cacheInfo.LangType at its
					// initial value.
					default:
						MainView.Source = DependencyService.Get<IBaseUrl>().GetCheckSheetURL();
						break;
				}                  
				await FileManager.CacheWriteAsync("CacheData", cacheInfo);
			}
			else
			{
				DependencyService.Get<IDisplayProgressHUD>().DisplayProgressHUD(false);
				await DisplayAlert(ConstantStrings.AuthenticationError(), ConstantStrings.IdOrPasswordErrorMessage(), ConstantStrings.OK());
			}
        }

		//保存ファイル名からフォルダ部分を取り除く
		static string DownloadFileName(string name)
		{
			// Unescapes repeatedly until the text stops changing, then keeps what follows the last
			// slash or backslash. Example: x%252Freport.pdf becomes x%2Freport.pdf, then
			// x/report.pdf, giving report.pdf. With no separator, the input name is returned still
			// encoded.
			string decoded = name;
			string previous;
			do
			{
				previous = decoded;
				decoded = Uri.UnescapeDataString(previous);
			} while (decoded != previous);

			int separator = decoded.LastIndexOfAny(new[] { '/', '\\' });
			return separator < 0 ? name : decoded.Substring(separator + 1);
		}

		async Task<bool> CallPermission()
		{
			// Asks for storage permission only when it is not yet granted. Returns true only if
			// the final status is Granted.
			var result = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
			if (result != PermissionStatus.Granted)
			{
				var statuses = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
				result = statuses[Permission.Storage];
			}
            
			return result == PermissionStatus.Granted;
		}

		/// <summary>
		/// Returning true marks the hardware back button as handled, so it never pops this page.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			return true;
		}

    }
}
