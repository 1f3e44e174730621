/*
 * Exposes the rules, client signature, group, user and product information clients behind one
 * object built from a token provider and a base address. Those concrete client classes are
 * internal, so code outside this assembly reaches them through this class.
 */
using EmailSignatures.Common;

namespace EmailSignatures.Geo.WebApi.Public.Client
{
    public interface IWebApiClientGeoPublic
    {
        IRulesServiceClient Rules { get; }
        IClientSignatureService ClientSignatures { get; }

        IGroupsServiceClient AzureAdGroups { get; }
        IUsersServiceClient AzureAdUsers { get; }
        IProductInfoServiceClient ProductInfo { get; }
    }

    public class WebApiClientGeoPublic : IWebApiClientGeoPublic
    {
        protected ITokenProviderService m_tokenProvider;
        protected string m_strLocalWebApiUrl;

        public WebApiClientGeoPublic(ITokenProviderService tokenProvider, string strLocalWebApiUrl)
        {
            m_tokenProvider = tokenProvider;
            m_strLocalWebApiUrl = strLocalWebApiUrl;
        }

        /// <summary>
        /// Each property read builds a new client with a new handler configuration. Keep the
        /// returned instance to reuse it instead of reading the property for every call.
        /// </summary>
        public IRulesServiceClient Rules => new RulesServiceClient(m_tokenProvider, m_strLocalWebApiUrl);
        public IClientSignatureService ClientSignatures => new ClientSignaturesService(m_tokenProvider, m_strLocalWebApiUrl);

        public IGroupsServiceClient AzureAdGroups => new GroupsServiceClient(m_tokenProvider, m_strLocalWebApiUrl);

        public IUsersServiceClient AzureAdUsers => new UsersServiceClient(m_tokenProvider, m_strLocalWebApiUrl);

        public IProductInfoServiceClient ProductInfo => new ProductInfoServiceClient(m_tokenProvider, m_strLocalWebApiUrl);
    }
}
