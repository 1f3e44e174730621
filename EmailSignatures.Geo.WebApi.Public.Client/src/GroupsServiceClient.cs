/*
 * Searches directory groups through api/AzureGroups and returns them as a list of AzureGroupModel.
 */
using EVVEREL.Http.Clients;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    class GroupsServiceClient : WebApiClientBase, IGroupsServiceClient
    {
        public GroupsServiceClient(ITokenProviderService tokenProvider, string strLocalWebApiUrl) 
            : base(strLocalWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public async Task<List<AzureGroupModel>> GetGroupsAsync(string strSearchKey, CancellationToken cancellationToken)
        {
            string url = "api/AzureGroups";
            // A null or empty key sends no query string, so the plain route is requested.
            if (!string.IsNullOrEmpty(strSearchKey))
            {
                // The key is escaped as a query value; for example, 'sales & ops' becomes
                // 'sales%20%26%20ops', so the ampersand cannot start a new parameter.
                url += "?searchKey=" + System.Uri.EscapeDataString(strSearchKey);
            }

            return await GetAsync<List<AzureGroupModel>>(url, cancellationToken);
        }
    }
}
