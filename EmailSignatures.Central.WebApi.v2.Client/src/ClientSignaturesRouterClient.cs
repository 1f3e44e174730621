/*
 * Gets the tenant's client-signatures info from the central Web API with one GET to a fixed path,
 * sending tokens through the handler config built from the given token provider.
 */
using System.Threading;
using System.Threading.Tasks;
using EVVEREL.Http.Clients;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;

namespace EmailSignatures.Central.WebApi.v2.Client {
    public class ClientSignaturesRouterClient : WebApiClientBase, IClientSignaturesRouterClient {
        public ClientSignaturesRouterClient(ITokenProviderService tokenProvider, string strCentralWebApiUrl) : base(strCentralWebApiUrl, WebApiClientHandleFactoryConfig.Create(tokenProvider)) {
        }
        public Task<TenantInfoClientSignaturesModel> GetTenantInfo(CancellationToken cancellationToken = default) {
            // The GET response is read as the model type.
            return this.GetAsync<TenantInfoClientSignaturesModel>("api/ClientSignaturesRouter/", cancellationToken);
        }
    }
}
