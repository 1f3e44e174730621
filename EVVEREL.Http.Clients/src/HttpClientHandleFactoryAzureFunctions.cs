/*
 * Creates handles whose clients call Azure Functions, sending a function key in the
 * x-functions-key header on every request. The key is checked once in the constructor, and each
 * CreateHttpClient call builds a fresh client on its own default handler.
 */
using EVVEREL.Http.Clients.Ifaces;
using EVVEREL.Patterns;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients
{
    public class HttpClientHandleFactoryAzureFunctions : IHttpClientHandleFactory
    {
        private readonly string m_strFunctionKey;

        /// <summary>
        /// Owns only the client, because no handler is created separately here.
        /// </summary>
        private class AzureFunctionHttpClientHandle : IHttpClientHandle, IDisposable
        {
            public AzureFunctionHttpClientHandle(string strWebApiBaseUrl, string strFunctionKey)
            {
                // The base URL is checked before the Uri is built from it.
                Ensure.ParamNotNullOrEmpty(strWebApiBaseUrl, "strWebApiBaseUrl");
                Ensure.ParamNotNullOrEmpty(strFunctionKey, "strFunctionKey");

                HttpClient = new HttpClient { BaseAddress = new Uri(strWebApiBaseUrl) };
                HttpClient.DefaultRequestHeaders.Add("x-functions-key", strFunctionKey);
            }

            public HttpClient HttpClient { get; }

            public void Dispose()
            {
                HttpClient?.Dispose();
            }            
        }

        public HttpClientHandleFactoryAzureFunctions(string strFunctionKey)
        {
            Ensure.ParamNotNullOrEmpty(strFunctionKey, "strFunctionKey");
            m_strFunctionKey = strFunctionKey;
        }

        /// <summary>
        /// Runs synchronously and returns a finished task, so any exception from building the
        /// handle comes from this call itself rather than through the returned task.
        /// </summary>
        public Task<IHttpClientHandle> CreateHttpClient(string strWebApiBaseUrl)
        {
            IHttpClientHandle handle = new AzureFunctionHttpClientHandle(strWebApiBaseUrl, m_strFunctionKey);
            return Task.FromResult(handle);
        }
    }
}
