/*
 * Fetches the current list of client signatures from the web API. The constructor passes the base
 * address and the shared certificate and token configuration to the base client, which performs
 * the GET.
 */
using EVVEREL.Http.Clients;
using EVVEREL.Http.Clients.Ifaces;
using EmailSignatures.Common;
using EmailSignatures.Geo.WebApi.Public.Abstract;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    class ClientSignaturesService : WebApiClientBase, IClientSignatureService
    {
        public ClientSignaturesService(ITokenProviderService tokenProvider, string strWebApiUrl)
            : base(strWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public async Task<ClientSignaturesListResponse> DownloadSignatures(string strHash = null, CancellationToken ct = default(CancellationToken))
        {
            // A null strHash, the default, is interpolated as an empty string, so the query
            // becomes 'hash=' with no value.
            return await GetAsync<ClientSignaturesListResponse>($"api/ClientSignatures?hash={strHash}", ct);
        }        
    }
}
