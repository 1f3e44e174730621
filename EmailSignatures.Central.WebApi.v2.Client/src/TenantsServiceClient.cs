/*
 * Looks up tenant info with one GET to the account endpoint of the central Web API, sending tokens
 * through the handler config built from the token provider, as ClientSignaturesRouterClient does.
 */
using System.Threading;
using System.Threading.Tasks;
using EVVEREL.Http.Clients;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;

namespace EmailSignatures.Central.WebApi.v2.Client {
    public class TenantsServiceClient : WebApiClientBase, ITenantsServiceClient {
        public TenantsServiceClient(ITokenProviderService tokenProvider, string strCentralWebApiUrl) : base(strCentralWebApiUrl, WebApiClientHandleFactoryConfig.Create(tokenProvider)) {
        }
        public Task<TenantInfoModel> FindTenantAsync(CancellationToken cancellationToken) {
            return this.GetAsync<TenantInfoModel>("api/Account/", cancellationToken);
        }
    }
}
