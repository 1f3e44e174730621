/*
 * Base for JSON web API clients: each call builds a fresh handler and HttpClient against the
 * subclass's base URL, sends one GET, POST, PUT or DELETE, and disposes both afterwards. When a
 * token provider is given, every request carries a bearer token fetched from it at client
 * creation. Server certificates pass only without SSL policy errors and when the subject contains
 * one of a fixed list of domain fragments. Any non-success status is turned by HandleError into an
 * HttpRequestException carrying the server's error message, and the synchronous variants block on
 * the async calls.
 */
using C2Common;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Common
{
    [Obsolete("Klasa przeznaczona do usunięcia. Uzywać dedykowanych klientów opartych o C2.Http.Clients")]
    public abstract class WebApiClientBase
    {
        /// <summary>
        /// Null when the parameterless constructor is used, in which case requests go out without
        /// an Authorization header.
        /// </summary>
        protected internal ITokenProviderService TokenProvider { get; private set; }

        /// <summary>
        /// Chains to the parameterless constructor first, then rejects a null provider through
        /// Ensure.ParamNotNull.
        /// </summary>
        protected WebApiClientBase(ITokenProviderService tokenProvider)
            : this()
        {
            Ensure.ParamNotNull(tokenProvider, nameof(tokenProvider));
            TokenProvider = tokenProvider;
        }

        protected WebApiClientBase()
        {
        }

        /// <summary>
        /// Must be an absolute URI string, since CreateClient passes it to new Uri, and relative
        /// request URLs are resolved against it.
        /// </summary>
        protected abstract string WebApiBaseUrl { get; }

        /// <summary>
        /// Blocks on .Result, so transport failures arrive wrapped in AggregateException, while a
        /// non-success status is raised directly by HandleError as HttpRequestException.
        /// </summary>
        public void Get(string strUrl)
        {
            using (WebRequestHandler handler = CreateHandler())
            {
                using (HttpClient client = CreateClient(handler))
                {
                    HttpResponseMessage response = client.GetAsync(strUrl).Result;

                    if (!response.IsSuccessStatusCode)
                        HandleError(response);
                }
            }
        }

        public T Get<T>(string strUrl)
        {
            // GetAwaiter().GetResult() rethrows the original exception instead of wrapping it in
            // AggregateException.
            return GetAsync<T>(strUrl).GetAwaiter().GetResult();
        }

        public Task<T> GetAsync<T>(string strUrl)
        {
            return GetAsync<T>(strUrl, CancellationToken.None);
        }

        public async Task<T> GetAsync<T>(string strUrl, CancellationToken cancellationToken)
        {
            using (WebRequestHandler handler = CreateHandler())
            {
                using (HttpClient client = CreateClient(handler))
                {
                    HttpResponseMessage response = await client.GetAsync(strUrl, cancellationToken).ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        return await response.Content.ReadAsAsync<T>(cancellationToken);
                    }

                    // HandleError always throws, so the following return never executes; it only
                    // completes the method's return path.
                    HandleError(response);

                    return default(T);
                }
            }
        }

        /// <summary>
        /// PostAsJsonAsync serializes data as a JSON body; on success the response body is ignored.
        /// </summary>
        public async Task PostAsync<T>(string strUrl, T data, CancellationToken cancellationToken)
        {
            using (WebRequestHandler handler = CreateHandler())
            {
                using (HttpClient client = CreateClient(handler))
                {
                    var response = await client.PostAsJsonAsync(strUrl, data, cancellationToken).ConfigureAwait(false);

                    if (!response.IsSuccessStatusCode)
                        HandleError(response);
                }
            }
        }

        public async Task<TResult> PostAsync<TResult, TData>(string strUrl, TData data, CancellationToken cancellationToken)
        {
            using (WebRequestHandler handler = CreateHandler())
            {
                using (HttpClient client = CreateClient(handler))
                {
                    HttpResponseMessage response = await client.PostAsJsonAsync(strUrl, data, cancellationToken).ConfigureAwait(false);

                    if (response.IsSuccessStatusCode)
                    {
                        return await response.Content.ReadAsAsync<TResult>(cancellationToken);
                    }

                    HandleError(response);

                    return default(TResult);
                }
            }
        }

        /// <summary>
        /// Blocks on PutAsync; unlike the other PUT and POST variants that take one, no
        /// cancellation token is accepted.
        /// </summary>
        public void Put<T>(string strUrl, T data)
        {
            PutAsync(strUrl, data).GetAwaiter().GetResult();
        }

        public async Task PutAsync<T>(string strUrl, T data)
        {
            using (WebRequestHandler handler = CreateHandler())
            {
                using (HttpClient client = CreateClient(handler))
                {
                    HttpResponseMessage response = await client.PutAsJsonAsync(strUrl, data).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        HandleError(response);
                }
            }
        }

        /// <summary>
        /// Fully synchronous through .Result, so exceptions other than those from HandleError
        /// arrive wrapped in AggregateException.
        /// </summary>
        public TResult Put<TResult, TData>(string strUrl, TData param)
        {
            using (WebRequestHandler handler = CreateHandler())
            {
                using (HttpClient client = CreateClient(handler))
                {
                    HttpResponseMessage response = client.PutAsJsonAsync(strUrl, param).Result;

                    if (response.IsSuccessStatusCode)
                    {
                        return response.Content.ReadAsAsync<TResult>().Result;
                    }

                    HandleError(response);

                    return default(TResult);
                }
            }
        }

        public void Delete(string strUrl)
        {
            using (WebRequestHandler handler = CreateHandler())
            {
                using (HttpClient client = CreateClient(handler))
                {
                    // Same pattern as Get: a non-success status throws, a success returns nothing.
                    HttpResponseMessage response = client.DeleteAsync(strUrl).Result;

                    if (!response.IsSuccessStatusCode)
                        HandleError(response);
                }
            }
        }

        /// <summary>
        /// HttpClient created this way also disposes the handler when it is disposed, so the
        /// caller's two using blocks both release it.
        /// </summary>
        protected HttpClient CreateClient(WebRequestHandler handler)
        {
            var client = new HttpClient(handler);
            client.BaseAddress = new Uri(WebApiBaseUrl);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // The token is requested on every client creation, which means once per request; any
            // caching is up to the provider.
            if (TokenProvider != null)
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", TokenProvider.GetAccessTokenForGraph());

            return client;
        }

        /// <summary>
        /// Virtual so subclasses can replace certificate handling; the callback added here runs for
        /// each TLS handshake made through this handler.
        /// </summary>
        protected virtual WebRequestHandler CreateHandler()
        {
            var handler = new WebRequestHandler();
            handler.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) =>
            {
                var x509Certificate2 = new X509Certificate2(cert);
                // The subject's simple name is lowercased so it compares against the lowercase
                // masks regardless of case.
                var certSubject = x509Certificate2.GetNameInfo(X509NameType.SimpleName, false).ToLower();

                // At first do a basic aproval based on SSL policy errors.
                if (sslPolicyErrors != SslPolicyErrors.None)
                {
                    Trace.WriteLine($"WebApiClientBase: invalid certificate '{certSubject}'. {sslPolicyErrors}");
                    return false;
                }

                var subjectMasks = new string[] { ".calnelia.com", ".calnelia.de", ".outlook-space.com", ".microsoftonline.com", ".microsoftonline.de", ".windows.net", "graph.cloudapi.de" };
                foreach (var subjectMask in subjectMasks)
                {
                    // A subject passes when any mask occurs anywhere in it, e.g.
                    // "api.calnelia.com" contains ".calnelia.com" at index 3 and is accepted.
                    if (certSubject.IndexOf(subjectMask) >= 0)
                        return true;
                }

                Trace.WriteLine($"WebApiClientBase: unknown certificate subject '{certSubject}'.");
                return false;
            };
            return handler;
        }

        protected void HandleError(HttpResponseMessage response)
        {
            // Reads the body synchronously, even when called from the async methods.
            var content = response.Content.ReadAsStringAsync().Result;

            var anonymousType = new { ExceptionMessage = "", Message = "" };
            // Expects a JSON body with ExceptionMessage and/or Message; an empty body yields null,
            // and a body that is not JSON makes DeserializeAnonymousType throw a
            // JsonReaderException instead.
            var jsonResult = JsonConvert.DeserializeAnonymousType(content, anonymousType);
            string strErrorMessage = jsonResult?.ExceptionMessage;
            // ExceptionMessage wins when non-empty, otherwise Message is used.
            if (string.IsNullOrEmpty(strErrorMessage))
                strErrorMessage = jsonResult?.Message;

            // Always throws; when neither field is present the message is null and
            // HttpRequestException uses its default text.
            throw new HttpRequestException(strErrorMessage);
        }
    }
}
