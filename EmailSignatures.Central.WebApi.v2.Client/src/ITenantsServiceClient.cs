using System.Threading;
using System.Threading.Tasks;
using EmailSignatures.Common.Models;

namespace EmailSignatures.Central.WebApi.v2.Client {
    /// <summary>
    /// Looks up the organisation account that the current access token belongs to.
    /// </summary>
    public interface ITenantsServiceClient {
        /// <summary>
        /// Finds the tenant
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to cancel operation</param>
        Task<TenantInfoModel> FindTenantAsync(CancellationToken cancellationToken);
    }
}
