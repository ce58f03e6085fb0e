using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Android;
using TeaCounseling.Droid;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeaCounseling.Tests
{
	public class AppTests : IClassFixture<Service>
	{
		/// <summary>
		/// Prefix of the asset URLs that the device reports as shown; assertions append a page name
		/// to it.
		/// </summary>
		const string Pages = "file:///android_asset/Counseling_HTMLandCSS/";
		/// <summary>
		/// Boot runs at most once per test process, on the first read of Value, and all in-process
		/// tests share its result.
		/// </summary>
		static readonly Lazy<bool> booted = new Lazy<bool>(Boot);
		readonly Service service;
		/// <summary>
		/// A fresh folder for each test instance, passed to the device as XDG_DATA_HOME; CacheData
		/// and sdcard/Download are read and written under it.
		/// </summary>
		readonly string home = Directory.CreateTempSubdirectory().FullName;

		public AppTests(Service service)
		{
			this.service = service;
		}

		static DateTime FiscalYearStart()
		{
			// Midnight on April 1 of this year, or of the previous year when now is still before
			// it: run in March, it gives April 1 of last year; run in May, April 1 of this year.
			var april = new DateTime(DateTime.Now.Year, 4, 1);
			return DateTime.Now < april ? april.AddYears(-1) : april;
		}

		void Cache(DateTime lastConnectTime, int langType = 2)
		{
			Directory.CreateDirectory(Path.Combine(home, "CacheData"));
			// The time uses the round-trip "o" format, and the credentials tea/leaf match the ones
			// the online tests sign in with, so an offline sign-in with them can succeed.
			File.WriteAllText(Path.Combine(home, "CacheData", "CacheData.json"),
				"{\"LastConnectTime\":\"" + lastConnectTime.ToString("o") + "\",\"Id\":\"tea\",\"Password\":\"leaf\",\"LangType\":" + langType + "}");
		}

		string Run(string typed, string arguments = "", bool online = true)
		{
			// Offline runs point the device at Unreachable, a port found free on which nothing
			// listens unless a test starts its own listener there.
			return Service.Run(online ? service.Url : service.Unreachable, home, typed, arguments);
		}

		//the app started in this process, as the device starts it, for what only code can reach
		static bool Boot()
		{
			// This sets the variable only for the test process; Service.Run sets its own value for
			// each child, so the two do not clash. WaitIdle lets the activity finish starting
			// before any test reads Phone.WebView.
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
			Phone.Start();
			Phone.Post(() => Android.App.Application.Context.StartActivity(new Android.Content.Intent(Android.App.Application.Context, typeof(MainActivity))));
			Phone.WaitIdle();
			return true;
		}

		[Fact]
		public void StartShowsLoginAndRestoresTheCachedSignIn()
		{
			// A cache written now counts as after the fiscal-year start, so opening the result
			// page directly succeeds after login.html is first shown.
			Cache(DateTime.Now);
			string shown = Run("result_en.html\n");
			Assert.StartsWith("page shown: " + Pages + "login.html\n", shown);
			Assert.EndsWith("page shown: " + Pages + "result_en.html\n", shown);
		}

		[Fact]
		public void OnlineSignInAlertsTheServiceMessageThenShowsTheCheckSheetAndCachesIt()
		{
			// The first line fails with the server's own message, and the second succeeds and must
			// leave its credentials and LangType 2 in the cache.
			string shown = Run("login.html?id=tea&password=bad&language_type=2\nlogin.html?id=tea&password=leaf&language_type=2\n");
			Assert.Contains("HUD: Signing in...\nHUD hidden\nalert: Sign-in error / The ID or password is wrong. [OK]\n", shown);
			Assert.Contains("page shown: " + Pages + "result_en.html\nHUD hidden\n", shown);
			Assert.Contains("\"Id\":\"tea\",\"Password\":\"leaf\",\"LangType\":2", File.ReadAllText(Path.Combine(home, "CacheData", "CacheData.json")));
		}

		[Theory]
		[InlineData(1, "認証エラー", "result.html")]
		[InlineData(3, "認證錯誤", "result_ch.html")]
		public void MessagesAndCheckSheetFollowTheChosenLanguage(int language, string error, string page)
		{
			// Language 1 and 3 must change both the alert wording and the result page; 2 gives
			// result_en.html in the other tests.
			string shown = Run("login.html?id=tea&password=bad&language_type=" + language + "\nlogin.html?id=tea&password=leaf&language_type=" + language + "\n");
			Assert.Contains("alert: " + error + " / ", shown);
			Assert.Contains("page shown: " + Pages + page + "\n", shown);
		}

		[Fact]
		public void SignInAnsweredWithoutJsonUsesTheCachedSignIn()
		{
			Cache(DateTime.Now);
			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add(service.Unreachable + "/");
				listener.Start();
				// Answers only the first request, with a non-JSON body, then closes it; the device
				// is sent to this port, so the sign-in gets a reply it cannot parse and must fall
				// back to the cache.
				listener.BeginGetContext(result => listener.EndGetContext(result).Response.Close(Encoding.ASCII.GetBytes("<html>"), false), null);
				Assert.Contains("page shown: " + Pages + "result_en.html", Run("login.html?id=tea&password=leaf&language_type=2\n", online: false));
			}
		}

		[Fact]
		public void EmptyPasswordAlertsAndPostsNothing()
		{
			string shown = Run("login.html?id=tea&password=&language_type=2\n");
			Assert.Contains("alert: The ID or password is not correct. /  [OK]", shown);
			// No HUD at all shows that the empty field is rejected before anything is posted.
			Assert.DoesNotContain("HUD", shown);
		}

		[Theory]
		[InlineData(null, "leaf", "alert: Sign-in error / The first sign-in needs an internet connection. [OK]")]
		[InlineData(-1, "leaf", "alert: Check your registration / Connect to the internet and sign in again. [OK]")]
		[InlineData(1, "leaf", "page shown: " + Pages + "result_en.html")]
		[InlineData(1, "bad", "alert: Sign-in error / The ID or password is not correct. [OK]")]
		public void OfflineSignInUsesTheCachedSignIn(int? daysAfterFiscalYearStart, string password, string expected)
		{
			// Null writes no cache (first sign-in needs a connection); -1 day puts the last
			// connection before the fiscal-year start; 1 day accepts leaf but rejects bad.
			if (daysAfterFiscalYearStart.HasValue)
			{
				Cache(FiscalYearStart().AddDays(daysAfterFiscalYearStart.Value), 1);
			}
			Assert.Contains(expected, Run("login.html?id=tea&password=" + password + "&language_type=2\n", online: false));
		}

		[Theory]
		[InlineData(0, "alert: Registration expired / Connect to the internet and sign in again. [OK]\npage shown: " + Pages + "login.html\n")]
		[InlineData(1, "> result_en.html\npage shown: " + Pages + "result_en.html\n")]
		public void CheckSheetNeedsASignInAfterApril1(int minutesAfterFiscalYearStart, string expected)
		{
			// A connection exactly at midnight on April 1 counts as expired and returns to login,
			// while one minute later is accepted.
			Cache(FiscalYearStart().AddMinutes(minutesAfterFiscalYearStart));
			Assert.EndsWith(expected, Run("result_en.html\n"));
		}

		[Fact]
		public void PrintWithoutPdfTimesOut()
		{
			Cache(DateTime.Now);
			string shown = Run("result_en.html\nresult_en.html?dl_submit=1\n");
			Assert.EndsWith("> result_en.html?dl_submit=1\nHUD: Downloading...\nHUD hidden\nalert: The download failed. / Please try again. [OK]\n", shown);
		}

		[Fact]
		public void PdfIsSavedWithoutFoldersAndShared()
		{
			// The encoded slash makes the requested name sheets/check_en.pdf; only check_en.pdf
			// must be written, directly under Download, and shared through the file provider URI.
			string shown = Run(service.Url + "/api/1/pdf.php?language_type=2&file_rename=sheets%2Fcheck_en.pdf\n");
			Assert.Contains("permission asked: Storage\n", shown);
			Assert.EndsWith("share chooser: PDF: android.intent.action.SEND application/pdf android.intent.extra.STREAM=content://com.teacounseling.fileprovider/Download/check_en.pdf\n", shown);
			Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(home, "sdcard", "Download", "check_en.pdf")));
		}

		[Theory]
		[InlineData("2&file_rename=check.pdf", "refuse", "permission asked: Storage\nOnRequestPermissionsResult called ...\n")]
		[InlineData("9&file_rename=check.pdf", "", "HUD hidden\nalert: ダウンロードに失敗しました /  [OK]\n")]
		[InlineData("2&file_rename=", "", "HUD hidden\nalert: ダウンロードに失敗しました /  [OK]\n")]
		public void PdfRefusedOrFailedIsNotShared(string query, string arguments, string expected)
		{
			string shown = Run(service.Url + "/api/1/pdf.php?language_type=" + query + "\n", arguments);
			Assert.EndsWith(expected, shown);
			Assert.False(File.Exists(Path.Combine(home, "sdcard", "Download", "check.pdf")));
		}

		[Fact]
		public void ChartScriptOfTheLastSignInIsEvaluatedInEachPage()
		{
			string shown = Run("login.html?id=tea&password=bad&language_type=2\nlogin.html\n");
			// Reads the same data file that the server build serves, so the evaluated script must
			// embed the chart unchanged, even though the earlier sign-in failed.
			string chart = File.ReadAllText(Service.Built("Server", Path.Combine("data", "chart.json")));
			Assert.EndsWith("> login.html\npage shown: " + Pages + "login.html\nscript evaluated: var chart_data = " + chart + ";\n", shown);
		}

		[Fact]
		public void BackDoesNothing()
		{
			// The transcript must end with the echoed input, so nothing is shown after back.
			Assert.EndsWith("> back\n", Run("back\n"));
		}

		[Fact]
		public void WebViewRunsScriptsWithStorageAndFileAccess()
		{
			// Reading Value forces Boot before the WebView is inspected.
			Assert.True(booted.Value);
			var settings = Phone.WebView.Settings;
			Assert.True(settings.JavaScriptEnabled && settings.DomStorageEnabled && settings.AllowFileAccess && settings.AllowFileAccessFromFileURLs);
		}

		[Fact]
		public async Task WebClientDownloadsAndPosts()
		{
			Assert.True(booted.Value);
			var client = DependencyService.Get<IWebClient>();
			var progress = new List<int>();
			var downloaded = new TaskCompletionSource<byte[]>();
			var posted = new TaskCompletionSource<object>();
			// The handlers capture the local variables, so assigning new completion sources later
			// redirects the next events to them; TrySetResult ignores repeated events.
			client.OnDownloadProgressChangedEvent += percentage => progress.Add(percentage);
			client.OnCompleteDownloadEvent += bytes => downloaded.TrySetResult(bytes);
			client.OnCompletePostEvent += result => posted.TrySetResult(result);
			var form = new Dictionary<string, string> { ["duid"] = "1", ["device_type_id"] = "2", ["device_name"] = "test", ["id"] = "tea", ["password"] = "leaf", ["language_type"] = "2" };

			client.Download(service.Url + "/api/1/pdf.php?language_type=1");
			Assert.StartsWith("%PDF", Encoding.ASCII.GetString(await downloaded.Task));
			Assert.NotEmpty(progress);

			client.PostBytes(service.Url + "/api/1/login.php", "file", new byte[] { 1 }, form);
			// PostBytes completes with a string, while PostAndGetBytes below completes with a byte
			// array holding the JSON.
			Assert.Contains("\"status\":1", (string)await posted.Task);

			posted = new TaskCompletionSource<object>();
			form["password"] = "bad";
			client.PostAndGetBytes(service.Url + "/api/1/login.php", form);
			Assert.Contains("\"status\":2", Encoding.UTF8.GetString((byte[])await posted.Task));

			downloaded = new TaskCompletionSource<byte[]>();
			client.Download(service.Url + "/api/1/pdf.php?language_type=9");
			Assert.Null(await downloaded.Task);
			posted = new TaskCompletionSource<object>();
			client.PostBytes(service.Unreachable, "file", null, form);
			// Failed posts must complete with null; WaitAsync throws a TimeoutException if no
			// completion arrives within 30 seconds.
			Assert.Null(await posted.Task.WaitAsync(TimeSpan.FromSeconds(30)));
			posted = new TaskCompletionSource<object>();
			client.PostAndGetBytes(service.Unreachable, form);
			Assert.Null(await posted.Task.WaitAsync(TimeSpan.FromSeconds(30)));
		}
	}
}
