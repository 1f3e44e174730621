/*
 * Contract for fetching product information from the web API.
 */
using EmailSignatures.Common.Models;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IProductInfoServiceClient
    {
        Task<ProductInfoModel> GetProductInfo(CancellationToken cancellationToken);
    }
}
