/*
 * Rule collection with its own collection data contract. Its constructors pass through to
 * RulesContainerBase, optionally seeding it with rules.
 */
using ER.Shared.Settings;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[CollectionDataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class RulesContainer : RulesContainerBase<Rule>
	{
		public RulesContainer() {}
		public RulesContainer(IEnumerable<Rule> rules) : base(rules) {}
	}
}
