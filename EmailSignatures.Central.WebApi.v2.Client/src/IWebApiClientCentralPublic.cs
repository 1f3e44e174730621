/*
 * Entry point exposing the two central Web API clients as properties.
 */
namespace EmailSignatures.Central.WebApi.v2.Client {
  public interface IWebApiClientCentralPublic {
    IClientSignaturesRouterClient ClientSignaturesRouter { get; }
    ITenantsServiceClient TenantsService { get; }
  }
}
