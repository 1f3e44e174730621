namespace EmailSignatures.Common.Configuration
{
    /// <summary>
    /// Constant IDs used by the Desktop App's and Web API's OAuth clients.
    /// </summary>
    /// <remarks>
    /// <para>
    /// We could try to obtain some of those values dynamically. For example,
    /// we could check http://login.windows.net/{tenantDomain}/.well-known/openid-configuration.
    /// However, it's more reasonable to update the values when they are changed,
    /// and provide per tenant list in installers.
    /// </para>
    /// </remarks>
    public class OAuthClientDefs
    {
        /// <summary>
        /// Address of the Centrally Managed Signatures Web API.
        /// </summary>
        /// <remarks>
        /// Must be a full URI with trailing slash.
        /// </remarks>
        public const string CentralWebApiUrl = "https://central-webapi.example/";

        /// <summary>
        /// Authority URL for the tenant on the World-wide Azure signin platform.
        /// </summary>
        public const string TenantTokenAuthority = "https://login.microsoftonline.com";

        /// <summary>
        /// Authority URL for resources which are shared between tenants (multi-tenant resources).
        /// </summary>
        public const string MultiTenantTokenAuthority = "https://login.microsoftonline.com/common";

        /// <summary>
        /// The necessary federation data for the specified domain.
        /// </summary>
        public const string FederationMetadata = "https://login.microsoftonline.com/tenant.example/federationmetadata/2007-06/federationmetadata.xml";

        /// <summary>
        /// The Azure Graph API resource ID.
        /// </summary>
        public const string AzureGraphResourceID = "https://graph.windows.net";

        /// <summary>
        /// Unlike the other resource IDs here, this one uses http rather than https.
        /// </summary>
        public const string ApplicationResourceID = "http://tenant.example/EmailSignaturesOnline";

        /// <summary>
        /// Authority URL for the tenant on the World-wide Office 365 signin platform (on-premises server).
        /// </summary>
        public const string Office365TokenAuthority = "https://login.windows.net";

        /// <summary>
        /// The Office 365 Exchange standard API resource ID.
        /// </summary>
        public const string Office365ResourceID = "https://outlook.office365.com";

        /// <summary>
        /// The exchange online powershell resource ID.
        /// </summary>
        public const string ExchangeOnlinePowerShell = "https://ps.outlook.com/PowerShell-LiveID";
    }
}
