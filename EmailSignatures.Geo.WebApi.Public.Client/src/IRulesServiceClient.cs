/*
 * Contract for downloading server and client rules together and uploading them; the upload returns
 * the properties reported afterwards.
 */
using EmailSignatures.Common.Models;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IRulesServiceClient
    {
        Task<RulesModel> DownloadRulesAsync(CancellationToken cancellationToken);
        Task<RulesPropertiesModel> UploadRulesAsync(RulesModel rules, CancellationToken cancellationToken);
    }
}
