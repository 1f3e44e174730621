/*
 * Builds the HTTP handler configuration that the client classes pass to their base: the
 * certificate subjects to accept, a demand for valid certificates, and the source of access
 * tokens.
 */
using EVVEREL.Http.Clients.Ifaces;
using EmailSignatures.Common;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    class HttpClientHandleFactoryConfigProvider
    {
        public static HttpClientHandleFactoryConfig Create(ITokenProviderService tokenProvider)
        {
            return new HttpClientHandleFactoryConfig()
            {
                AcceptedCertificateSubjects = new[]
                {
                    ".calnelia.com",
                    ".calnelia.cloud",
                    ".calnelia.de",
                    ".addin-portal.example",
                    ".microsoftonline.com",
                    ".microsoftonline.de",
                    ".windows.net",
                    "graph.cloudapi.de",
                    ".signature-service.example",
                },
                CheckIfCertificateIsValid = true,
                FuncTokenProvider = () => Task.FromResult(tokenProvider.GetAccessTokenForGraph()),
            };
        }
    }
}
