/*
 * Builds an instance of T by walking its public instance properties and filling each one marked
 * with AppSettingAttribute from a configuration source. Each value is looked up by key and passed
 * to ConvertConfigurationValue, which keeps values that are already assignable and sends strings
 * to the attribute's parser; the result is then set by reflection. For required settings, a
 * missing or empty value or any lookup or conversion failure throws ConfigurationErrorsException.
 * For optional settings these are skipped, leaving the property at its constructor default.
 */
using System;
using System.Configuration;
using System.Reflection;

using EVVEREL.Configuration.Attributes;
using EVVEREL.Configuration.Parsers;

namespace EVVEREL.Configuration
{
    public class ConfigurationReader
    {
        /// <summary>
        /// Reads from the application's appSettings section through ConfigurationManager.
        /// </summary>
        public static T Read<T>() where T : new()
        {
            return Read<T>(ConfigurationSources.ConfigurationManager());
        }

        public static T Read<T>(SettingsBase settings) where T : new()
        {
            return Read<T>(ConfigurationSources.ApplicationSettings(settings));
        }

        public static T Read<T>(IConfigurationSource source) where T : new()
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            var result = new T();

            var properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var pi in properties)
            {
                var attr = pi.GetCustomAttribute<AppSettingAttribute>();

                if (attr != null)
                {
                    string key = attr.Key;
                    // A blank key is a declaration error and is thrown outside the try, so it
                    // fails even for optional properties.
                    if (string.IsNullOrWhiteSpace(key))
                    {
                        throw new ConfigurationErrorsException($"Invalid configuration key defined for property '{pi.Name}'.");
                    }

                    try
                    {
                        var value = source.GetValue(key);
                        // An empty string counts as missing, so an appSettings entry with value ""
                        // on a required property throws.
                        if (value == null || (value as string) == string.Empty)
                        {
                            throw new ConfigurationErrorsException("The configuration value is missing.");
                        }

                        value = ConvertConfigurationValue(value, pi.PropertyType, attr.Parser);
                        pi.SetValue(result, value);
                    }
                    catch (Exception ex)
                    {
                        // Optional settings swallow every failure, including parser exceptions.
                        if (attr.Required)
                        {
                            throw new ConfigurationErrorsException($"Unable to read the configuration with key '{key}'.", ex);
                        }
                    }
                }
            }

            return result;
        }

        private static object ConvertConfigurationValue(object value, Type type, Type parser)
        {
            // in many cases the basic type conversion will work
            if (type.IsAssignableFrom(value.GetType()))
            {
                return value;
            }

            // next, try if it is a string value that we can convert from
            if (value is string strValue)
            {
                return ParseConfiguration(strValue, type, parser);
            }

            throw new InvalidOperationException("Cannot convert " + value.GetType().Name + " to " + type.Name + ".");
        }

        private static object ParseConfiguration(string strValue, Type typeOutput, Type parserType)
        {
            // Instantiate the parser
            var parser = Activator.CreateInstance(parserType) as IParser;
            if (parser == null)
            {
                throw new InvalidOperationException($"Parser '{parserType.Name}' does not implement the {nameof(IParser)} interface.");
            }

            return parser.Parse(strValue, typeOutput);
        }
    }
}
