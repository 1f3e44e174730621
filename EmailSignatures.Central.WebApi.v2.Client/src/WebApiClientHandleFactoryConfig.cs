/*
 * Builds the HTTP handler config whose token callback asks the provider for a Graph access token
 * each time it runs, wrapping the synchronous result in a completed task.
 */
using System.Threading.Tasks;
using EVVEREL.Http.Clients;
using EVVEREL.Http.Clients.Ifaces;
using C2Common;
using EmailSignatures.Common;

namespace EmailSignatures.Central.WebApi.v2.Client {
  public class WebApiClientHandleFactoryConfig {
    public static HttpClientHandleFactoryConfig Create(ITokenProviderService tokenProvider) {
      Ensure.ParamNotNull(tokenProvider, nameof(tokenProvider));
      return new HttpClientHandleFactoryConfig() {
        FuncTokenProvider = () => Task.FromResult(tokenProvider.GetAccessTokenForGraph())
      };
    }
  }
}
