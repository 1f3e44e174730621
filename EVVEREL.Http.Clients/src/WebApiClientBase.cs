/*
 * Sends HTTP requests to the base URL held by each instance and maps responses to typed results.
 * Each verb method gets a client handle from HttpClientHandleFactory for m_strWebApiBaseUrl, sends
 * strUrl through that handle's HttpClient, and on a success status reads the body with the
 * formatting library's ReadAsAsync. On any other status the response goes to HandleError, which
 * forwards it to HttpErrorHandler; value-returning methods yield default only if that handler
 * returns without throwing. PUT, POST and PATCH bodies are written as JSON through the Web API
 * client helpers and HttpClientExtensions. File uploads are sent as multipart form data.
 * GetStreamAsync is the one method that hands the open handle and response to its caller.
 */
using EVVEREL.Http.Clients.Ifaces;
using Newtonsoft.Json;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients
{
    /// <summary>
    /// Every call builds a new client through the factory and disposes it afterwards, so a token is
    /// fetched per request.
    /// </summary>
    public class WebApiClientBase
    {
        /// <summary>
        /// Passed to CreateHttpClient on every request, while each method passes its own strUrl to
        /// the HttpClient call separately.
        /// </summary>
        protected string m_strWebApiBaseUrl;
        /// <summary>
        /// Read on every request, so replacing it after construction changes which factory later
        /// calls use.
        /// </summary>
        public IHttpClientHandleFactory HttpClientHandleFactory { get; set; }
        /// <summary>
        /// Read only when a response fails, so a new value takes effect from the next failed
        /// response onward.
        /// </summary>
        public IHttpClientErrorHandler HttpErrorHandler { get; set; }

        /// <summary>
        /// Uses a factory built from a new default HttpClientHandleFactoryConfig and a new
        /// HttpErrorHandler.
        /// </summary>
        public WebApiClientBase(string strWebApiBaseUrl)
        {
            m_strWebApiBaseUrl = strWebApiBaseUrl;
            HttpClientHandleFactory = new HttpClientHandleFactory(new HttpClientHandleFactoryConfig());
            HttpErrorHandler = new HttpErrorHandler();
        }

        /// <summary>
        /// A null errorHandler falls back to a new HttpErrorHandler, so a handler can be removed
        /// only by setting the property to null afterwards.
        /// </summary>
        public WebApiClientBase(string strWebApiBaseUrl, HttpClientHandleFactoryConfig config, IHttpClientErrorHandler errorHandler = null)
        {
            m_strWebApiBaseUrl = strWebApiBaseUrl;
            HttpClientHandleFactory = new HttpClientHandleFactory(config);
            HttpErrorHandler = errorHandler ?? new HttpErrorHandler();
        }

        /// <summary>
        /// Lets a caller supply any IHttpClientHandleFactory implementation in place of the
        /// config-built one.
        /// </summary>
        public WebApiClientBase(string strWebApiBaseUrl, IHttpClientHandleFactory factory, IHttpClientErrorHandler errorHandler = null)
        {
            m_strWebApiBaseUrl = strWebApiBaseUrl;
            // The factory is stored as given; a null factory fails only on the first request.
            HttpClientHandleFactory = factory;
            HttpErrorHandler = errorHandler ?? new HttpErrorHandler();
        }

        /// <summary>
        /// The response body is never read; only the status code decides whether HandleError runs.
        /// </summary>
        public async Task GetAsync(string strUrl, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.GetAsync(strUrl, cancellationToken))
            {
                if (!response.IsSuccessStatusCode)
                    await HandleError(response);
            }
        }

        /// <summary>
        /// For example, a 201 response is in the 200–299 success range and its body is deserialized
        /// to T, while a 404 goes to HandleError.
        /// </summary>
        public async Task<T> GetAsync<T>(string strUrl, CancellationToken cancellationToken)
        {
            // The nested usings dispose the response first and the client handle second, including
            // when an exception is thrown.
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.GetAsync(strUrl, cancellationToken))
            {
                // ReadAsAsync chooses a formatter by the response's content type, so a body whose
                // type no default formatter reads fails here and not in HandleError.
                if (response.IsSuccessStatusCode)
                    return await response.Content.ReadAsAsync<T>(cancellationToken);

                // Reached only when the status is not successful; with a throwing handler the
                // default return is never hit, but with HttpErrorHandler set to null callers get
                // default(T) instead of an error.
                await HandleError(response);
                return default;
            }
        }

        /// <summary>
        /// On success the handle and response are not disposed here; the caller owns them through
        /// the returned StreamResponse and must dispose it. On failure both are disposed here.
        /// </summary>
        public async Task<StreamResponse> GetStreamAsync(string strUrl, CancellationToken cancellationToken)
        {
            // Created before the try block, so if CreateHttpClient throws, nothing has been
            // allocated that the finally block would need to release.
            IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl);
            HttpResponseMessage response = null;
            // Serves as the ownership flag: it becomes non-null only after the StreamResponse has
            // taken the handle and the response.
            StreamResponse sr = null;
            try
            {
                response = await clientHolder.HttpClient.GetAsync(strUrl, cancellationToken);

                if (response.IsSuccessStatusCode)
                {
                    // The handle goes into the result along with the response, so the connection
                    // stays open while the caller reads the stream.
                    sr = new StreamResponse(clientHolder, response);
                    return sr;
                }

                // With HttpErrorHandler set to null, null is returned.
                await HandleError(response);
                return null;
            }
            finally
            {
                // Covers every path that ends without a StreamResponse: GetAsync throwing,
                // HandleError throwing, or HandleError returning so that null is returned.
                if (sr == null)
                {
                    // The response is null when GetAsync itself threw, hence the null-conditional
                    // call.
                    response?.Dispose();
                    clientHolder.Dispose();
                }
            }
        }

        /// <summary>
        /// Uses the formatting library's PutAsJsonAsync with a default JSON formatter; the response
        /// body is ignored.
        /// </summary>
        public async Task PutAsync<T>(string strUrl, T data, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PutAsJsonAsync(strUrl, data, cancellationToken))
            {
                if (!response.IsSuccessStatusCode)
                    await HandleError(response);
            }
        }

        /// <summary>
        /// TData is the request body type and TResult the type read from a successful response.
        /// </summary>
        public async Task<TResult> PutAsync<TResult, TData>(string strUrl, TData data, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PutAsJsonAsync(strUrl, data, cancellationToken))
            {
                if (response.IsSuccessStatusCode)
                    return await response.Content.ReadAsAsync<TResult>(cancellationToken);

                await HandleError(response);
                return default;
            }
        }

        /// <summary>
        /// TypeNameHandling controls whether .NET type names are written into the JSON, for
        /// receivers that deserialize polymorphic payloads.
        /// </summary>
        public async Task PutAsync<T>(string strUrl, T data, TypeNameHandling typeNameHandling, CancellationToken cancellationToken)
        {
            // Calls the HttpClientExtensions overload, which builds a JsonMediaTypeFormatter with
            // the given TypeNameHandling for this request.
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PutAsJsonAsync(strUrl, data, typeNameHandling, cancellationToken))
            {
                if (!response.IsSuccessStatusCode)
                    await HandleError(response);
            }
        }

        /// <summary>
        /// typeNameHandling affects only how the request body is written; the response is still
        /// read with ReadAsAsync's default formatters.
        /// </summary>
        public async Task<TResult> PutAsync<TResult, TData>(string strUrl, TData data, TypeNameHandling typeNameHandling, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PutAsJsonAsync(strUrl, data, typeNameHandling, cancellationToken))
            {
                if (response.IsSuccessStatusCode)
                    return await response.Content.ReadAsAsync<TResult>(cancellationToken);

                await HandleError(response);
                return default;
            }
        }

        /// <summary>
        /// Same flow as the PUT variants but sends a POST; the response body is ignored.
        /// </summary>
        public async Task PostAsync<T>(string strUrl, T data, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PostAsJsonAsync(strUrl, data, cancellationToken))
            {
                if (!response.IsSuccessStatusCode)
                    await HandleError(response);
            }
        }

        /// <summary>
        /// param is sent as the JSON body, and a successful response is deserialized to TResult.
        /// </summary>
        public async Task<TResult> PostAsync<TResult, TData>(string strUrl, TData param, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PostAsJsonAsync(strUrl, param, cancellationToken))
            {
                if (response.IsSuccessStatusCode)
                    return await response.Content.ReadAsAsync<TResult>(cancellationToken);

                await HandleError(response);
                return default;
            }
        }

        /// <summary>
        /// Calls the HttpClientExtensions POST overload with a per-call formatter that carries
        /// typeNameHandling.
        /// </summary>
        public async Task PostAsync<T>(string strUrl, T data, TypeNameHandling typeNameHandling, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PostAsJsonAsync(strUrl, data, typeNameHandling, cancellationToken))
            {
                if (!response.IsSuccessStatusCode)
                    await HandleError(response);
            }
        }

        /// <summary>
        /// Only the outgoing JSON carries type names; reading TResult uses the default formatters.
        /// </summary>
        public async Task<TResult> PostAsync<TResult, TData>(string strUrl, TData param, TypeNameHandling typeNameHandling, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PostAsJsonAsync(strUrl, param, typeNameHandling, cancellationToken))
            {
                if (response.IsSuccessStatusCode)
                    return await response.Content.ReadAsAsync<TResult>(cancellationToken);

                await HandleError(response);
                return default;
            }
        }

        /// <summary>
        /// The caller's stream is sent as a single multipart part; the response body is ignored.
        /// </summary>
        public async Task PostStreamAsync(string strUrl, Stream stream, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (MultipartFormDataContent formDataContent = new MultipartFormDataContent())
            {
                // The caller's stream is wrapped here, and disposing the StreamContent also
                // disposes that stream.
                using (StreamContent sc = new StreamContent(stream))
                {
                    // Sent as a multipart part named "file" with file name "file"; the server must
                    // read that field name.
                    formDataContent.Add(sc, "file", "file");
                    // By the time this returns, the response, the StreamContent, the multipart
                    // content and the handle are disposed in that order.
                    using (HttpResponseMessage response = await clientHolder.HttpClient.PostAsync(strUrl, formDataContent, cancellationToken))
                    {
                        if (!response.IsSuccessStatusCode)
                            await HandleError(response);
                    }
                }
            }
        }

        /// <summary>
        /// Same upload as the untyped overload, with the success body deserialized to T.
        /// </summary>
        public async Task<T> PostStreamAsync<T>(string strUrl, Stream stream, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (MultipartFormDataContent formDataContent = new MultipartFormDataContent())
            {
                using (StreamContent sc = new StreamContent(stream))
                {
                    // Uses the same "file" field and file name as the untyped overload, so both
                    // reach the same server-side field.
                    formDataContent.Add(sc, "file", "file");
                    using (HttpResponseMessage response = await clientHolder.HttpClient.PostAsync(strUrl, formDataContent, cancellationToken))
                    {
                        if (response.IsSuccessStatusCode)
                            return await response.Content.ReadAsAsync<T>(cancellationToken);

                        await HandleError(response);
                        return default;
                    }
                }
            }
        }

        /// <summary>
        /// Goes through HttpClientExtensions.PatchAsJsonAsync, which always uses a default
        /// JsonMediaTypeFormatter, so no TypeNameHandling variant exists for PATCH.
        /// </summary>
        public async Task PatchAsync<T>(string strUrl, T data, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PatchAsJsonAsync(strUrl, data, cancellationToken))
            {
                if (!response.IsSuccessStatusCode)
                    await HandleError(response);
            }
        }

        /// <summary>
        /// A successful response is deserialized to TResult; a failed one returns default only if
        /// HandleError does not throw.
        /// </summary>
        public async Task<TResult> PatchAsync<TResult, TData>(string strUrl, TData param, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.PatchAsJsonAsync(strUrl, param, cancellationToken))
            {
                if (response.IsSuccessStatusCode)
                    return await response.Content.ReadAsAsync<TResult>(cancellationToken);

                await HandleError(response);
                return default;
            }
        }

        /// <summary>
        /// Sends no request body, and the response body is ignored.
        /// </summary>
        public async Task DeleteAsync(string strUrl, CancellationToken cancellationToken)
        {
            using (IHttpClientHandle clientHolder = await HttpClientHandleFactory.CreateHttpClient(m_strWebApiBaseUrl))
            using (HttpResponseMessage response = await clientHolder.HttpClient.DeleteAsync(strUrl, cancellationToken))
            {
                if (!response.IsSuccessStatusCode)
                    await HandleError(response);
            }
        }

        /// <summary>
        /// Subclasses can override this to change how failed responses are turned into exceptions.
        /// </summary>
        protected virtual async Task HandleError(HttpResponseMessage response)
        {
            // A null handler makes every failed status pass silently, so callers see default, null
            // or plain completion in place of an error.
            if (HttpErrorHandler == null)
                return;

            // Any exception thrown by the handler propagates out through the calling method's
            // using blocks, which still dispose the response and the handle.
            await HttpErrorHandler.HandleError(response);
        }
    }
}
