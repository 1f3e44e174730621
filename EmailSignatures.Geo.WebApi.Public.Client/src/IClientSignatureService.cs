/*
 * Contract for downloading the signature list, optionally passing a hash.
 */
using EmailSignatures.Geo.WebApi.Public.Abstract;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IClientSignatureService
    {
        Task<ClientSignaturesListResponse> DownloadSignatures(string strHash = null, CancellationToken ct = default(CancellationToken));
    }
}
