/*
 * Gathers configuration key names as string constants so that callers can share one spelling;
 * AppOAuthConfig reads the AzureNationalCloud key through ConfigurationManager.AppSettings. The
 * keys are grouped for services, the desktop app and PA. All but the Application Insights key
 * carry the CalneLia. prefix. Renaming a constant does not affect lookups, but editing its text
 * changes which setting is found.
 */
namespace EmailSignatures.Common
{
    public static class SettingsNames
    {
        public const string Hostname = "CalneLia.Hostname";
        public const string StorageConnectionString = "CalneLia.StorageConnString";
        public const string DiagnosticsStorageConnectionString = "CalneLia.DiagnosticsStorageConnString";
        public const string SqlConnectionString = "CalneLia.SqlConnString";
        /// <summary>
        /// The identifier ends in Ms, but the key text ends in InMs; configuration entries must
        /// match the string, not the identifier.
        /// </summary>
        public const string MessageLeaseTimeMs = "CalneLia.MessageLeaseTimeInMs";
        public const string CertificateThumbprint = "CalneLia.CertificateThumbprint";
        public const string ConcurrentOutboxProcessingTasks = "CalneLia.ConcurrentOutboxProcessingTasks";
        public const string ConcurrentPoisonProcessingTasks = "CalneLia.ConcurrentPoisonProcessingTasks";
        /// <summary>
        /// The trailing S in this key and the next marks seconds, as
        /// EopIpAddressesCheckIntervalInSeconds spells out below. The identifiers themselves carry
        /// no unit.
        /// </summary>
        public const string SmtpReceiveTimeout = "CalneLia.SmtpReceiveTimeoutS";
        public const string SmtpSendTimeout = "CalneLia.SmtpSendTimeoutS";
        public const string MessageProcessingTimeoutMs = "CalneLia.MessageProcessingTimeoutMs";
        public const string RulesFilteringTimeoutS = "CalneLia.RulesFilteringTimeoutS";
        public const string ConcurrentTasksCount = "CalneLia.ConcurrentTasksCount";
        public const string TryMultiHomedMxRecords = "CalneLia.TryMultiHomedMxRecords";
        public const string SentItemsUpdateBlobPrefix = "CalneLia.SentItemsUpdateBlobPrefix";
        public const string UseTenantDomainsTable = "CalneLia.UseTenantDomainsTable";
        public const string DetailedLogging = "CalneLia.DetailedLogging";
        /// <summary>
        /// This key alone has no "CalneLia." prefix, so it matches the name used directly by the
        /// environment.
        /// </summary>
        public const string AppInsightsInstrumentationKey = "APPINSIGHTS_INSTRUMENTATIONKEY";
        public const string LogFileFilteredDetailedLogging = "CalneLia.LogFileFilteredDetailedLogging";
        public const string WebPanelClientID = "CalneLia.WebPanelClientID";
        public const string EwsUrl = "CalneLia.EwsUrl";
        /// <summary>
        /// Shares its name with the OAuthClientDefs constant that holds the PowerShell resource
        /// address, but this one is only the key under which a configured address would be looked
        /// up.
        /// </summary>
        public const string ExchangeOnlinePowerShell = "CalneLia.ExchangeOnlinePowerShell";
        public const string MailFlowBlockingDisabled = "CalneLia.MailFlowBlockingDisabled";
        public const string BlockedSenders = "CalneLia.BlockedSenders";

        //For Desktop App
        public const string AzureNationalCloud = "CalneLia.AzureNationalCloud";
        /// <summary>
        /// Like ExchangeOnlinePowerShell, the keys from here through Office365ResourceID match
        /// OAuthClientDefs member names one for one. Those constants hold fixed addresses and these
        /// hold setting names, so using the wrong class would look up a URL as a key.
        /// </summary>
        public const string CentralWebApiUrl = "CalneLia.CentralWebApiUrl";
        public const string TenantTokenAuthority = "CalneLia.TenantTokenAuthority";
        public const string MultiTenantTokenAuthority = "CalneLia.MultiTenantTokenAuthority";
        public const string FederationMetadata = "CalneLia.FederationMetadata";
        public const string AzureGraphResourceID = "CalneLia.AzureGraphResourceID";
        public const string ApplicationResourceID = "CalneLia.ApplicationResourceID";
        public const string Office365TokenAuthority = "CalneLia.Office365TokenAuthority";
        public const string Office365ResourceID = "CalneLia.Office365ResourceID";
        public const string ApplicationAzureTenant = "CalneLia.ApplicationAzureTenant";
        public const string WebServiceClientID = "CalneLia.WebServiceClientID";
        public const string WebServiceSecretKey = "CalneLia.WebServiceSecretKey";
        public const string UndeliverablesPolicies = "CalneLia.UndeliverablesPolicies";
        public const string EopIpAddressesUrl = "CalneLia.EopIpAddressesUrl";
        /// <summary>
        /// The identifier and the key text differ here: the identifier says InSeconds, while the
        /// key ends in IntervalS.
        /// </summary>
        public const string EopIpAddressesCheckIntervalInSeconds = "CalneLia.EopIpAddressesCheckIntervalS";
        public const string ExperimentsConfig = "CalneLia.ExperimentsConfig";
        public const string ExchangeOnlineDomainNames = "CalneLia.ExchangeOnlineDomainNames";
        public const string MaxClientsLimit = "CalneLia.MaxClientsLimit";

        //For PA
        public const string RSFConfigBlobRelativePath = "CalneLia.RSFConfigBlobRelativePath";
    }
}
