namespace EmailSignatures.Common.Configuration
{
    /// <summary>
    /// An Azure Cloud deployment in which some Azure subscriptions
    /// may be to be configured with Active Directory.
    /// </summary>
    public enum AzureNationalCloud
    {
        /// <summary>
        /// A public Azure subscription accessed via 'portal.azure.com'.
        /// </summary>
        GlobalPublic = 0,

        /// <summary>
        /// An Azure Germany subscription accessed via 'portal.microsoftazure.de'.
        /// </summary>
        Germany = 1,
    }
}
