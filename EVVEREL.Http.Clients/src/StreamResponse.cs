/*
 * Keeps an HTTP response and the client handle that produced it alive together, so the body can be
 * read as a stream after the sending method returns. The caller owns this object and disposes it
 * once done with the stream.
 */
using EVVEREL.Http.Clients.Ifaces;
using EVVEREL.Patterns;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients
{
    public class StreamResponse : IDisposable
    {
        private IHttpClientHandle m_httpClientHandle;
        private HttpResponseMessage m_responseMessage;

        internal StreamResponse(IHttpClientHandle httpClientHandle, HttpResponseMessage responseMessage)
        {
            Ensure.ParamNotNull(httpClientHandle, "httpClientHandle");
            Ensure.ParamNotNull(responseMessage, "responseMessage");

            m_httpClientHandle = httpClientHandle;
            m_responseMessage = responseMessage;
        }

        public async Task<Stream> GetStreamAsync()
        {
            // Reads from the response held here, so it must be called before Dispose.
            return await m_responseMessage.Content.ReadAsStreamAsync();            
        }

        public void Dispose()
        {
            // The response is released before the handle, so its connection is closed before the
            // client that owns it.
            m_responseMessage.Dispose();
            m_httpClientHandle.Dispose();
        }
    }
}
