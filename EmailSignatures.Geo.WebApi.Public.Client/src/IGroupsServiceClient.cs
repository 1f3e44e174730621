/*
 * Contract for listing directory groups, filtered by an optional search key.
 */
using EmailSignatures.Common.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IGroupsServiceClient
    {
        Task<List<AzureGroupModel>> GetGroupsAsync(string strSearchKey, CancellationToken cancellationToken);
    }
}
