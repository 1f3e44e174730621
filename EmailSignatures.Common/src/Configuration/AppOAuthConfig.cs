/*
 * Reads the Azure national cloud from the application's appSettings and converts it to the enum on
 * every property read, with nothing cached.
 */
using System;
using System.Configuration;

namespace EmailSignatures.Common.Configuration
{
    /// <summary>
    /// Contains the configuration of the OAuth clients.
    /// </summary>
    public static class AppOAuthConfig
    {
        [Obsolete("Marked for deletion. Desktop Apps should implement this on its own!")]
        public static AzureNationalCloud AzureNationalCloud
        {
            get
            {
                // The TryParse result is ignored, so a missing or unparsable setting leaves value
                // at its default, 0, which is GlobalPublic.
                Enum.TryParse(
                    value: ConfigurationManager.AppSettings.Get(SettingsNames.AzureNationalCloud),
                    result: out AzureNationalCloud value);
                return value;
            }
        }
    }
}
