/*
 * Groups server-side rules, client-side rules and their combined properties into one object.
 */
namespace EmailSignatures.Common.Models
{
    public class RulesModel
    {
        public RulesContainer ServerRules { get; set; }
        public RulesContainerClientSide ClientRules { get; set; }

        public RulesPropertiesModel Properties { get; set; }
    }
}
