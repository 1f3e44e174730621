/*
 * Asks the web API to evaluate a user filter and returns the server's true or false answer.
 */
using EmailSignatures.Common;
using EmailSignatures.Geo.WebApi.Public.Abstract;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public class FiltersEvaluatorServiceClient : EVVEREL.Http.Clients.WebApiClientBase, IFiltersEvaluatorServiceClient
    {
        public FiltersEvaluatorServiceClient(ITokenProviderService tokenProvider, string strLocalWebApiUrl)
            : base(strLocalWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public Task<bool> Evaluate(EvaluateUserFilterRequest request, CancellationToken ct)
        {
            // TypeNameHandling.All is the Json.NET setting that writes a $type entry for objects,
            // so derived types inside the request can be rebuilt.
            return PostAsync<bool, EvaluateUserFilterRequest>("api/FiltersEvaluator/User/Evaluate", request, TypeNameHandling.All, ct);
        }
    }
}
