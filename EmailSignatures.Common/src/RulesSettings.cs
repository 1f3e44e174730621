/*
 * Data-contract wrapper that serializes an array of rules, listing the filter types as known types
 * so the serializer accepts them when they appear inside the rules.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(FilterRecipientsType))]
    [KnownType(typeof(FilterCollectionSender))]
    [KnownType(typeof(FilterCollectionRecipient))]
    [KnownType(typeof(FilterCollectionRecipients))]
    [KnownType(typeof(FilterUserIsAdUserEx))]
    [KnownType(typeof(FilterUserIsMemberOfGroupEx))]
    [KnownType(typeof(FilterAllUsers))]
    public class RulesSettings
    {
        [DataMember]
        public Rule[] Rules { get; set; }

        public RulesSettings()
        {
            // Starts with an empty array rather than null so readers can enumerate without a null
            // check.
            Rules = new Rule[0];
        }

        public RulesSettings(IEnumerable<Rule> rules)
        {
            // ToArray copies the sequence, so later changes to the source do not show here; a null
            // sequence throws ArgumentNullException.
            Rules = rules.ToArray();
        }
    }
}
