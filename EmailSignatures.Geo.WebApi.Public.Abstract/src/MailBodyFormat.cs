/*
 * Body formats as bit flags; the values are powers of two, so Html | Text gives 3.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    /// <summary>
    /// Newtonsoft writes the EnumMember strings such as "html" instead of numbers.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum MailBodyFormat
    {
        [EnumMember(Value = "html")]
        Html = 1,

        [EnumMember(Value = "text")]
        Text = 2,

        [EnumMember(Value = "rtf")]
        Rtf = 4

    }
}
