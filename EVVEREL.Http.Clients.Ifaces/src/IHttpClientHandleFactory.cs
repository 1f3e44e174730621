/*
 * Contract that asynchronously builds a disposable client handle for a given Web API base URL.
 */
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients.Ifaces
{
    public interface IHttpClientHandleFactory
    {
        Task<IHttpClientHandle> CreateHttpClient(string strWebApiBaseUrl);
    }
}
