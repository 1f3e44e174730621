/*
 * Hands out the central Web API clients, building each one from the stored token provider and the
 * base class's URL field.
 */
using EVVEREL.Http.Clients;
using EmailSignatures.Common;

namespace EmailSignatures.Central.WebApi.v2.Client {
  public class WebApiClientCentralPublic : WebApiClientBase, IWebApiClientCentralPublic {
    ITokenProviderService m_tokenProvider;

    public WebApiClientCentralPublic(string strWebApiBaseUrl, ITokenProviderService tokenProvider) : base(strWebApiBaseUrl) {
      m_tokenProvider = tokenProvider;
    }
    /// <summary>
    /// Each read of either property builds a new client instance.
    /// </summary>
    public IClientSignaturesRouterClient ClientSignaturesRouter => new ClientSignaturesRouterClient(m_tokenProvider, m_strWebApiBaseUrl);
    public ITenantsServiceClient TenantsService => new TenantsServiceClient(m_tokenProvider, m_strWebApiBaseUrl);
  }
}
