/*
 * Kinds of mail compose session; Newtonsoft serializes them as "newMail", "reply" and "forward"
 * through StringEnumConverter and EnumMember.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MailComposeType
    {
        [EnumMember(Value = "newMail")]
        New,

        [EnumMember(Value = "reply")]
        Reply,

        [EnumMember(Value = "forward")]
        Forward
    }
}
