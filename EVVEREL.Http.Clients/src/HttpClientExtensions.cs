/*
 * Adds HttpClient extension methods that send JSON bodies with PATCH, PUT or POST and pass a
 * cancellation token through. PATCH goes through a hand-built request message. PUT and POST hand
 * the value to the formatting library's PutAsync and PostAsync, with a formatter whose serializer
 * settings carry the caller's TypeNameHandling.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading;
using System.Threading.Tasks;

namespace EVVEREL.Http.Clients
{
    internal static class HttpClientExtensions
    {
        public static async Task<HttpResponseMessage> PatchAsync(this HttpClient client, string requestUri, HttpContent content, CancellationToken cancellationToken)
        {
            // The request is sent through SendAsync, so the verb is given as its string rather
            // than through a ready-made helper.
            HttpMethod httpMethod = new HttpMethod("PATCH");
            var request = new HttpRequestMessage(httpMethod, requestUri) { Content = content };

            return await client.SendAsync(request, cancellationToken);
        }

        public static async Task<HttpResponseMessage> PatchAsJsonAsync<T>(this HttpClient client, string requestUri, T value, CancellationToken cancellationToken)
        {
            // Uses a default JsonMediaTypeFormatter, so unlike the PUT and POST helpers no type
            // name handling is set here.
            HttpContent content = new ObjectContent<T>(value, new JsonMediaTypeFormatter());
            return await client.PatchAsync(requestUri, content, cancellationToken).ConfigureAwait(false);
        }

        public static Task<HttpResponseMessage> PutAsJsonAsync<T>(this HttpClient client, string requestUri, T value, TypeNameHandling typeNameHandling, CancellationToken cancellationToken)
        {
            // TypeNameHandling decides whether type names are written into the JSON so the
            // receiver can rebuild derived types. A new formatter is made for each call, so
            // settings never carry over between calls.
            JsonMediaTypeFormatter formatter = new JsonMediaTypeFormatter()
            {
                SerializerSettings = new JsonSerializerSettings { TypeNameHandling = typeNameHandling }
            };

            return client.PutAsync(requestUri, value, formatter, cancellationToken);
        }

        public static Task<HttpResponseMessage> PostAsJsonAsync<T>(this HttpClient client, string requestUri, T value, TypeNameHandling typeNameHandling, CancellationToken cancellationToken)
        {
            JsonMediaTypeFormatter formatter = new JsonMediaTypeFormatter()
            {
                SerializerSettings = new JsonSerializerSettings { TypeNameHandling = typeNameHandling }
            };

            return client.PostAsync(requestUri, value, formatter, cancellationToken);
        }
    }
}
