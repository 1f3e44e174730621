/*
 * Pairs an HttpClient with the handler it was built on, so one Dispose call releases both.
 */
using EVVEREL.Http.Clients.Ifaces;
using System;
using System.Net.Http;

namespace EVVEREL.Http.Clients
{
    internal class HttpClientHandle : IHttpClientHandle, IDisposable
    {
        protected readonly HttpClientHandler m_handler;

        public HttpClient HttpClient { get; }

        public HttpClientHandle(HttpClientHandler handler, HttpClient httpClient)
        {
            m_handler = handler;
            HttpClient = httpClient;
        }

        /// <summary>
        /// The client is disposed first, then the handler beneath it, and null members are skipped.
        /// </summary>
        public void Dispose()
        {
            HttpClient?.Dispose();
            m_handler?.Dispose();
        }
    }
}
