/*
 * Builds HttpClient handles for a web API base address from the config given to the constructor.
 * The public CreateHttpClient makes a handler, then a client on that handler with the base
 * address, a JSON Accept header and, when a token provider is set, a bearer token. Each step is
 * virtual so subclasses can change it, and a null from an override ends the call with
 * InvalidOperationException. The result wraps the handler and the client together, so disposing
 * the handle releases both.
 */
using EVVEREL.Http.Clients.Ifaces;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients
{
    public class HttpClientHandleFactory : IHttpClientHandleFactory
    {
        /// <summary>
        /// May be null, in which case clients get no authorization header and keep the handler's
        /// default certificate validation.
        /// </summary>
        private HttpClientHandleFactoryConfig m_config;

        public HttpClientHandleFactory(HttpClientHandleFactoryConfig config)
        {
            m_config = config;
        }

        public virtual async Task<IHttpClientHandle> CreateHttpClient(string strWebApiBaseUrl)
        {
            HttpClientHandler handler = null;
            HttpClient httpClient = null;

            // On any failure, whatever was already built is disposed before the exception is
            // rethrown, so a half-made client is not left open.
            try
            {
                handler = CreateHandler();
                if (handler == null)
                    throw new InvalidOperationException("Failed to create HttpClientHandler.");

                httpClient = await CreateHttpClient(handler, strWebApiBaseUrl);
                if (httpClient == null)
                    throw new InvalidOperationException("Failed to create HttpClient.");
            }
            catch
            {
                httpClient?.Dispose();
                handler?.Dispose();
                throw;
            }

            return new HttpClientHandle(handler, httpClient);
        }

        protected virtual async Task<HttpClient> CreateHttpClient(HttpClientHandler handler, string strWebApiBaseUrl)
        {
            HttpClient client = new HttpClient(handler);
            client.BaseAddress = new Uri(strWebApiBaseUrl);
            // Clearing first makes JSON the only media type the client asks for.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            await AddAuthorization(client);

            return client;
        }

        protected virtual async Task AddAuthorization(HttpClient client)
        {
            if (m_config == null || m_config.FuncTokenProvider == null)
                return;

            // The token is fetched once, when the client is created, and stays as a default header
            // for the client's whole life.
            string strToken = await m_config.FuncTokenProvider();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", strToken);
        }

        protected virtual HttpClientHandler CreateHandler()
        {
            HttpClientHandler handler = new HttpClientHandler();

            if (m_config == null)
                return handler;

            // Without this flag the handler keeps its built-in certificate checks.
            if (!m_config.CheckIfCertificateIsValid)
                return handler;

            // Replaces those checks with the subject check from HttpClientHandlerExtenstions.
            handler.SetServerCertificateCustomValidationCallback(m_config.AcceptedCertificateSubjects);

            return handler;
        }
    }
}
