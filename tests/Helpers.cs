using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using EmailSignatures.Common;
using Newtonsoft.Json;

namespace EmailSignatures.Tests
{
	/// <summary>
	/// Where the service stub runs (STUB_URL, set by tests/run.sh) and who calls it.
	/// </summary>
	internal static class Stub
	{
		public static readonly string Url = Environment.GetEnvironmentVariable("STUB_URL") ?? "http://127.0.0.1:5080/";

		/// <summary>
		/// A self-signed certificate for CN=api.calnelia.com, with no private key.
		/// </summary>
		public static X509Certificate2 Certificate() => new X509Certificate2(Convert.FromBase64String("MIIBjDCCATOgAwIBAgIUF9/e7YhvLke5TgrzUErlNX05FwswCgYIKoZIzj0EAwIwGzEZMBcGA1UEAwwQYXBpLmNhbG5lbGlhLmNvbTAgFw0yNjEyMTQwOTE4MzVaGA8yMTI2MTEyMDA5MTgzNVowGzEZMBcGA1UEAwwQYXBpLmNhbG5lbGlhLmNvbTBZMBMGByqGSM49AgEGCCqGSM49AwEHA0IABJTy09yv3KZmHJLeRjggm3mUwNVXAHAHO5Q9Zoak6GcDBxCKIgm0V+Y8zs3AVuM6SNFzLuMV5wzH1ljii+HDdZOjUzBRMB0GA1UdDgQWBBSsAT7n0xMJtg6lPi0K3SEFz36/GzAfBgNVHSMEGDAWgBSsAT7n0xMJtg6lPi0K3SEFz36/GzAPBgNVHRMBAf8EBTADAQH/MAoGCCqGSM49BAMCA0cAMEQCIEp1U5Y50MQRwAfM3OVfQJjdPdj42WDCNceuptfVwuk1AiAAnKmHPM4t72eBP3dDwegLHB/zpvhO72ugDP798iokIg=="));
	}

	/// <summary>
	/// The stub's sign-in: the token is the user's address.
	/// </summary>
	internal class Token : ITokenProviderService
	{
		private readonly string m_strAddress;

		public Token(string strAddress = "ann@contoso.example")
		{
			m_strAddress = strAddress;
		}

		public string GetAccessTokenForGraph() => m_strAddress;
	}

	/// <summary>
	/// What the local listener saw of a request; by default it answers with this as JSON.
	/// </summary>
	public class Echo
	{
		public string Method { get; set; }
		public string Path { get; set; }
		public string Authorization { get; set; }
		public string FunctionKey { get; set; }
		public string Accept { get; set; }
		public string Body { get; set; }
	}

	/// <summary>
	/// A local HTTP server on a free port of 127.0.0.1, for the generic client bases.
	/// </summary>
	internal sealed class Listener : IDisposable
	{
		private readonly HttpListener m_listener = new HttpListener();

		public string Url { get; }

		public Func<Echo, (int, string)> Reply { get; set; } = echo => (200, JsonConvert.SerializeObject(echo));

		public Listener()
		{
			var socket = new TcpListener(IPAddress.Loopback, 0);
			socket.Start();
			Url = $"http://127.0.0.1:{((IPEndPoint)socket.LocalEndpoint).Port}/";
			socket.Stop();
			m_listener.Prefixes.Add(Url);
			m_listener.Start();
			Task.Run(Serve);
		}

		private async Task Serve()
		{
			while(m_listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await m_listener.GetContextAsync(); }
				catch(Exception) { return; }
				var request = ctx.Request;
				var echo = new Echo
				{
					Method = request.HttpMethod, Path = request.Url.PathAndQuery, Authorization = request.Headers["Authorization"],
					FunctionKey = request.Headers["x-functions-key"], Accept = request.Headers["Accept"],
					Body = new StreamReader(request.InputStream).ReadToEnd(),
				};
				var (iStatus, strBody) = Reply(echo);
				byte[] rgBody = Encoding.UTF8.GetBytes(strBody);
				ctx.Response.StatusCode = iStatus;
				ctx.Response.ContentType = "application/json";
				ctx.Response.OutputStream.Write(rgBody, 0, rgBody.Length);
				ctx.Response.Close();
			}
		}

		public void Dispose()
		{
			m_listener.Close();
		}
	}
}
