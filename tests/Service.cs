using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TeaCounseling.Tests
{
	//the service's stand-in on a free 127.0.0.1 port, and the stand-in device started as the README starts it
	public class Service : IDisposable
	{
		public readonly string Url = "http://127.0.0.1:" + FreePort();
		public readonly string Unreachable = "http://127.0.0.1:" + FreePort();
		readonly Process server;

		public Service()
		{
			server = Process.Start("dotnet", Built("Server") + " --urls " + Url);
			for (bool up = false; !up; Thread.Sleep(200))
			{
				try
				{
					new TcpClient("127.0.0.1", new Uri(Url).Port).Dispose();
					up = true;
				}
				catch (SocketException)
				{
				}
			}
		}

		static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		//the build output of stubs/<name>, beside this test build's
		public static string Built(string name, string file = null)
		{
			return Path.Combine(AppContext.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("stubs", name, "bin")), file ?? name + ".dll");
		}

		//runs the device with the lines a person types, in a data folder of its own; returns what it showed
		public static string Run(string server, string home, string typed, string arguments = "")
		{
			var start = new ProcessStartInfo("dotnet", Built("Device") + " " + arguments) { RedirectStandardInput = true, RedirectStandardOutput = true };
			start.Environment["TEACOUNSELING_SERVER"] = server;
			start.Environment["XDG_DATA_HOME"] = home;
			using (var device = Process.Start(start))
			{
				device.StandardInput.Write(typed);
				device.StandardInput.Close();
				var shown = device.StandardOutput.ReadToEndAsync();
				if (!device.WaitForExit(60000))
				{
					device.Kill(); //an app that never settles fails its test
				}
				return shown.Result;
			}
		}

		public void Dispose()
		{
			server.Kill();
		}
	}
}
