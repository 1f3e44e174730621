/*
 * Contract for directory user lookups: one user's details by email address, or a list filtered by
 * an optional search key.
 */
using EmailSignatures.Common.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IUsersServiceClient
    {
        Task<AzureUserDetailsModel> GetUserAsync(string strEmailAddress, CancellationToken cancellationToken);
        Task<List<AzureUserModel>> GetUsersAsync(string strSearchKey, CancellationToken cancellationToken);
    }
}
