/*
 * Contract for fetching a tenant's client-signatures info, cancellable through an optional token.
 */
using System.Threading;
using System.Threading.Tasks;
using EmailSignatures.Common.Models;

namespace EmailSignatures.Central.WebApi.v2.Client {
    public interface IClientSignaturesRouterClient {
        Task<TenantInfoClientSignaturesModel> GetTenantInfo(CancellationToken cancellationToken = default);
    }
}
