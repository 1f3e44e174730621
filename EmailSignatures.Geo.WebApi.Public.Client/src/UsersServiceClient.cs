/*
 * Looks up directory users, either one user's details by email address or a list filtered by an
 * optional search key. Both calls go through the base client's GET with the shared handler
 * configuration.
 */
using EVVEREL.Http.Clients;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    class UsersServiceClient : WebApiClientBase, IUsersServiceClient
    {
        public UsersServiceClient(ITokenProviderService tokenProvider, string strLocalWebApiUrl) 
            : base(strLocalWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public Task<AzureUserDetailsModel> GetUserAsync(string strEmailAddress, CancellationToken cancellationToken)
        {
            // The address is escaped as one path segment, so characters such as '@', '+' and
            // spaces become %40, %2B and %20.
            return GetAsync<AzureUserDetailsModel>($"api/AzureUsers/{System.Uri.EscapeDataString(strEmailAddress)}", cancellationToken);
        }

        public Task<List<AzureUserModel>> GetUsersAsync(string strSearchKey, CancellationToken cancellationToken)
        {
            string url = "api/AzureUsers";
            // As in GroupsServiceClient, a null or empty key requests the plain route without a
            // query string.
            if (!string.IsNullOrEmpty(strSearchKey))
            {
                url += "?searchKey=" + System.Uri.EscapeDataString(strSearchKey);
            }

            return GetAsync<List<AzureUserModel>>(url, cancellationToken);
        }
    }
}
