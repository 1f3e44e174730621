/*
 * Turns a failed HTTP response into a WebApiClientException, and HandleError always throws.
 */
using EVVEREL.Http.Clients.Ifaces;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients
{
    public class HttpErrorHandler : IHttpClientErrorHandler
    {
        public async Task HandleError(HttpResponseMessage response)
        {
            // The body is read in full as text before any parse is tried.
            string strJsonError = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            HttpErrorData data = null;
            // If the body is not JSON that fits HttpErrorData, the exception carries only the
            // status code and reason phrase.
            try
            {
                data = JsonConvert.DeserializeObject<HttpErrorData>(strJsonError);
            }
            catch
            {
                // throw exception based on status code
                throw new WebApiClientException(response.StatusCode, response.ReasonPhrase);
            }

            // An empty body deserializes to null, and a body without messages counts as empty.
            // Both fall back to the status and reason.
            if (data == null || data.IsEmpty)
                throw new WebApiClientException(response.StatusCode, response.ReasonPhrase);

            throw new WebApiClientException(response.StatusCode, data);
        }
    }
}
