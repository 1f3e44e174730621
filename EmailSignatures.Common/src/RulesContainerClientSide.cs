/*
 * Concrete collection of client-side rules, marked as a data contract collection under a fixed
 * namespace so DataContractSerializer can handle it, with RuleClientSide declared as a known item
 * type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(RuleClientSide))]
    public class RulesContainerClientSide : RulesContainerBase<RuleClientSide>
    {
        public RulesContainerClientSide()
        {
        }

        public RulesContainerClientSide(IEnumerable<RuleClientSide> rules) : base(rules)
        {
        }
    }
}
