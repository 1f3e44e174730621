/*
 * Fetches product information from api/ProductInfo as a ProductInfoModel. It uses the same base
 * address and handler configuration as the other clients.
 */
using EVVEREL.Http.Clients;
using EmailSignatures.Common;
using EmailSignatures.Common.Models;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    class ProductInfoServiceClient : WebApiClientBase, IProductInfoServiceClient
    {
        public ProductInfoServiceClient(ITokenProviderService tokenProvider, string strLocalWebApiUrl) 
            : base(strLocalWebApiUrl, HttpClientHandleFactoryConfigProvider.Create(tokenProvider))
        {
        }

        public Task<ProductInfoModel> GetProductInfo(CancellationToken cancellationToken)
        {
            // Returns the base client's task directly, without an async state machine.
            return GetAsync<ProductInfoModel>("api/ProductInfo", cancellationToken);
        }
    }
}
