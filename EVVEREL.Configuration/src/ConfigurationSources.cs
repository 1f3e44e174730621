/*
 * Puts three lookup stores (appSettings, a SettingsBase instance and process environment
 * variables) behind IConfigurationSource, exposed through static factory methods. Each source does
 * one key lookup with no conversion. Strings therefore go on to a parser, while already-typed
 * SettingsBase values can be assigned directly.
 */
using System;
using System.Configuration;

namespace EVVEREL.Configuration
{
    public static class ConfigurationSources
    {
        public static IConfigurationSource ConfigurationManager()
        {
            return new ConfigurationManagerSource();
        }

        public static IConfigurationSource ApplicationSettings(SettingsBase settings)
        {
            return new ApplicationSettingsSource(settings);
        }

        public static IConfigurationSource EnvironmentVariables()
        {
            return new EnvironmentSettingsSource();
        }
    }

    internal class ConfigurationManagerSource : IConfigurationSource
    {
        public object GetValue(string strKey)
        {
            return System.Configuration.ConfigurationManager.AppSettings[strKey];
        }
    }

    internal class ApplicationSettingsSource : IConfigurationSource
    {
        private readonly SettingsBase m_settings;

        public ApplicationSettingsSource(SettingsBase settings)
        {
            m_settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        public object GetValue(string strKey)
        {
            // An unknown key may throw here rather than return null, and ConfigurationReader
            // treats that as a failed read.
            return m_settings[strKey];
        }
    }

    internal class EnvironmentSettingsSource : IConfigurationSource
    {
        public object GetValue(string strKey)
        {
            return System.Environment.GetEnvironmentVariable(strKey);
        }
    }
}
