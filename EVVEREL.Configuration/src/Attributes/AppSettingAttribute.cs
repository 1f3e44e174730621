/*
 * Marks a public property to be filled from a configuration key. A null key throws immediately; by
 * default the setting is required and parsed with CommonParser.
 */
using System;

using EVVEREL.Configuration.Parsers;

namespace EVVEREL.Configuration.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class AppSettingAttribute : Attribute
    {
        public AppSettingAttribute(string strKey)
        {
            this.Key = strKey ?? throw new ArgumentNullException(nameof(strKey));
        }

        public string Key { get; }

        public bool Required { get; set; } = true;

        public Type Parser { get; set; } = typeof(CommonParser);
    }
}
