/*
 * Sends user attribute records to the web API in one POST to api/UserAttributes/.
 */
using EVVEREL.Http.Clients;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public class UserAttributesServiceClient : WebApiClientBase, IUserAttributesServiceClient
    {
        public UserAttributesServiceClient(ITokenProviderService tokenProvider, string strLocalWebApiUrl) 
            : base(strLocalWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public Task WriteAttibutesAsync(IEnumerable<UserAttributesModel> attributes, CancellationToken cancellationToken)
        {
            // The whole collection is the request body. The task has no result, so nothing from
            // the response reaches the caller.
            return PostAsync("api/UserAttributes/", attributes, cancellationToken);
        }
    }
}
