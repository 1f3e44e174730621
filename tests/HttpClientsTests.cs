/*
 * Tests the generic HTTP client bases against a local Listener. By default the Listener echoes
 * each request back as JSON; a test can instead set Reply to answer with its own status and body.
 * The tests check that typed verbs serialize bodies and carry bearer tokens, whether from a
 * factory config or a per-request provider. They also cover streams uploaded as a multipart file
 * field and read back as disposable responses, how error replies map to WebApiClientException, how
 * the Azure Functions client sends its key, and how the certificate allow-list callback decides.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EVVEREL.Http.Clients;
using EVVEREL.Http.Clients.Ifaces;
using Newtonsoft.Json;
using Xunit;

namespace EmailSignatures.Tests
{
	public class HttpClientsTests
	{
		/// <summary>
		/// Exposes each WebApiClientBase constructor: address only, address with a factory config,
		/// and address with a custom handle factory.
		/// </summary>
		private class EchoClient : WebApiClientBase
		{
			public EchoClient(string strUrl) : base(strUrl) {}
			public EchoClient(string strUrl, HttpClientHandleFactoryConfig config) : base(strUrl, config) {}
			public EchoClient(string strUrl, IHttpClientHandleFactory factory) : base(strUrl, factory) {}
		}

		private class FunctionsClient : WebApiClientBaseAzureFunctions
		{
			public FunctionsClient(string strUrl, string strFunctionKey) : base(strUrl, strFunctionKey) {}
		}

		private class Client2 : WebApiClientBase2
		{
			public Client2(HttpClient httpClient, string strUrl) : base(httpClient, strUrl, () => Task.FromResult("tok2")) {}
		}

		/// <summary>
		/// Hands out itself as the handle of a plain HttpClient and tells whether it was disposed.
		/// </summary>
		private class TrackingFactory : IHttpClientHandleFactory, IHttpClientHandle
		{
			/// <summary>
			/// Every handle shares this one HttpClient. HttpClient rejects a BaseAddress change
			/// after its first request, so CreateHttpClient works only once per factory.
			/// </summary>
			public HttpClient HttpClient { get; } = new HttpClient();
			public bool Disposed { get; private set; }

			public Task<IHttpClientHandle> CreateHttpClient(string strWebApiBaseUrl)
			{
				HttpClient.BaseAddress = new Uri(strWebApiBaseUrl);
				return Task.FromResult<IHttpClientHandle>(this);
			}

			/// <summary>
			/// Disposing the handle only records that it happened; the HttpClient itself stays
			/// open.
			/// </summary>
			public void Dispose() => Disposed = true;
		}

		private static readonly CancellationToken None = CancellationToken.None;

		[Fact]
		public async Task TypedCallsCarryTheFactoryToken()
		{
			using(var listener = new Listener())
			{
				// The factory calls FuncTokenProvider and sends its result as "Bearer tok" on each
				// request.
				var client = new EchoClient(listener.Url, new HttpClientHandleFactoryConfig { FuncTokenProvider = () => Task.FromResult("tok") });

				var get = await client.GetAsync<Echo>("api/items?id=1", None);
				Assert.Equal(("GET", "/api/items?id=1", "Bearer tok"), (get.Method, get.Path, get.Authorization));
				Assert.Equal("PUT {\"Name\":\"a\"}", Describe(await client.PutAsync<Echo, object>("api/items", new { Name = "a" }, None)));
				Assert.Equal("POST {\"Name\":\"b\"}", Describe(await client.PostAsync<Echo, object>("api/items", new { Name = "b" }, None)));
				Assert.Equal("PATCH {\"Name\":\"c\"}", Describe(await client.PatchAsync<Echo, object>("api/items", new { Name = "c" }, None)));
				// DELETE has no reply body, so success is signalled only by status. The stub
				// returns 204 when the method and token are right, and 500 otherwise, which would
				// make the call throw.
				listener.Reply = echo => (echo.Method == "DELETE" && echo.Authorization == "Bearer tok" ? 204 : 500, "");
				await client.DeleteAsync("api/items/1", None);
			}
		}

		private static string Describe(Echo echo) => echo.Method + " " + echo.Body;

		[Fact]
		public async Task StreamsGoUpAsFileFieldAndComeBack()
		{
			using(var listener = new Listener())
			{
				var client = new EchoClient(listener.Url, new HttpClientHandleFactoryConfig());
				// The stream is sent as multipart form data. Its shape is checked on the second
				// upload below.
				await client.PostStreamAsync("api/files/a", new MemoryStream(Encoding.UTF8.GetBytes("file content")), None);

				listener.Reply = echo => (200, "stream body");
				using(var response = await client.GetStreamAsync("api/files/a", None))
				using(var reader = new StreamReader(await response.GetStreamAsync()))
					Assert.Equal("stream body", reader.ReadToEnd());

				// Replies with the raw request body encoded as a JSON string, so the typed
				// PostStreamAsync<string> returns the multipart text for inspection.
				listener.Reply = echo => (200, JsonConvert.SerializeObject(echo.Body));
				var posted = await client.PostStreamAsync<string>("api/files/b", new MemoryStream(Encoding.UTF8.GetBytes("\"x\"")), None);
				// The part is named file, and the stream content appears unchanged inside it.
				Assert.Contains("name=file", posted);
				Assert.Contains("\"x\"", posted);

				// A failed read throws and releases the handle it took.
				var factory = new TrackingFactory();
				listener.Reply = echo => (500, "");
				// A 500 on a stream read throws, and the handle taken from the custom factory is
				// disposed before the exception escapes.
				await Assert.ThrowsAsync<WebApiClientException>(() => new EchoClient(listener.Url, factory).GetStreamAsync("api/files/c", None));
				Assert.True(factory.Disposed);
			}
		}

		[Fact]
		public async Task FailedRepliesBecomeWebApiClientExceptions()
		{
			using(var listener = new Listener())
			{
				var client = new EchoClient(listener.Url, new HttpClientHandleFactoryConfig());

				// ExceptionMessage takes precedence over Message as the exception's Message, and
				// ExceptionType becomes ServerExceptionType. ToString puts Message, then
				// ExceptionMessage, each followed by a newline.
				listener.Reply = echo => (409, "{\"Message\":\"outer\",\"ExceptionMessage\":\"inner\",\"ExceptionType\":\"X\"}");
				var e = await Assert.ThrowsAsync<WebApiClientException>(() => client.GetAsync<Echo>("a", None));
				Assert.Equal((HttpStatusCode.Conflict, "inner", "X"), (e.StatusCode, e.Message, e.ServerExceptionType));
				Assert.Equal("outer" + Environment.NewLine + "inner" + Environment.NewLine, e.ToString());

				// With only Message present, that text becomes the exception's Message.
				listener.Reply = echo => (404, "{\"Message\":\"no such item\"}");
				e = await Assert.ThrowsAsync<WebApiClientException>(() => client.DeleteAsync("a", None));
				Assert.Equal((HttpStatusCode.NotFound, "no such item"), (e.StatusCode, e.Message));

				// Not JSON, or JSON without any message: the reason phrase.
				foreach(var strBody in new[] { "<html>down</html>", "{\"StackTrace\":\"at x\"}" })
				{
					listener.Reply = echo => (500, strBody);
					e = await Assert.ThrowsAsync<WebApiClientException>(() => client.PostAsync("a", 1, None));
					Assert.Equal((HttpStatusCode.InternalServerError, "Internal Server Error"), (e.StatusCode, e.Message));
				}

				// A client built from the address alone reports failures too.
				await Assert.ThrowsAsync<WebApiClientException>(() => new EchoClient(listener.Url).GetAsync<Echo>("a", None));
			}
		}

		[Fact]
		public async Task WebApiClientBase2AddsTokenPerRequest()
		{
			using(var listener = new Listener())
			{
				// Client2 uses a caller-supplied HttpClient with no base address, gets its token
				// from a delegate on each request, and asks for JSON through Accept.
				var client = new Client2(new HttpClient(), listener.Url);
				var echo = await client.PostAsync<Echo, int[]>("api/x", new[] { 1, 2 }, None);
				Assert.Equal(("POST", "/api/x", "Bearer tok2", "[1,2]"), (echo.Method, echo.Path, echo.Authorization, echo.Body));
				Assert.Contains("application/json", echo.Accept);

				listener.Reply = e => (400, "{\"Message\":\"bad\"}");
				var error = await Assert.ThrowsAsync<WebApiClientException>(() => client.PatchAsync("api/x", 1, None));
				Assert.Equal((HttpStatusCode.BadRequest, "bad"), (error.StatusCode, error.Message));
			}
		}

		[Fact]
		public async Task AzureFunctionsClientSendsTheFunctionKey()
		{
			using(var listener = new Listener())
			{
				var echo = await new FunctionsClient(listener.Url, "fkey").GetAsync<Echo>("api/fn", None);
				// The key travels in the x-functions-key header, and no Authorization header is
				// sent.
				Assert.Equal(("fkey", null), (echo.FunctionKey, echo.Authorization));
			}
			// An empty function key fails in the constructor. A null base URL with the Functions
			// factory fails only once the call runs.
			Assert.Throws<ArgumentException>(() => new FunctionsClient("http://127.0.0.1/", ""));
			await Assert.ThrowsAsync<ArgumentNullException>(() => new EchoClient(null, new HttpClientHandleFactoryAzureFunctions("fkey")).GetAsync("a", None));
		}

		[Fact]
		public void CertificateAllowListChecksPolicyThenSubjectSuffix()
		{
			// Builds a handler with the given allowed subject suffixes and calls its validation
			// callback directly on the stub certificate, passing null for the request and chain.
			bool Check(string[] subjects, SslPolicyErrors errors)
			{
				var handler = new HttpClientHandler();
				handler.SetServerCertificateCustomValidationCallback(subjects);
				using(var cert = Stub.Certificate())
					return handler.ServerCertificateCustomValidationCallback(null, cert, null, errors);
			}

			// With no policy errors, the certificate passes if any listed suffix ends its subject.
			// A null list accepts it outright.
			Assert.True(Check(new[] { ".other.com", ".calnelia.com" }, SslPolicyErrors.None));
			Assert.True(Check(null, SslPolicyErrors.None));
			Assert.False(Check(new[] { ".other.com" }, SslPolicyErrors.None));
			// The suffix match is case-sensitive, so the upper-case form is rejected.
			Assert.False(Check(new[] { ".CALNELIA.COM" }, SslPolicyErrors.None));
			// Policy errors decide first: a chain error rejects the certificate even when a suffix
			// matches.
			Assert.False(Check(new[] { ".calnelia.com" }, SslPolicyErrors.RemoteCertificateChainErrors));
		}
	}
}
