/*
 * Contract for reacting asynchronously to an HTTP response, given the whole response message.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients.Ifaces
{
    public interface IHttpClientErrorHandler
    {
        Task HandleError(HttpResponseMessage response);
    }
}
