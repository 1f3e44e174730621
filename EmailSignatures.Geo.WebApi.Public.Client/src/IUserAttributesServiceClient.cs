/*
 * Contract for sending a collection of user attribute records in one call.
 */
using EmailSignatures.Common.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IUserAttributesServiceClient
    {
        Task WriteAttibutesAsync(IEnumerable<UserAttributesModel> attributes, CancellationToken cancellationToken);
    }
}
