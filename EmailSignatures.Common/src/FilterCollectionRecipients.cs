/*
 * Separate FilterCollection subtype, so saved data can tell this collection apart from the others.
 * Each constructor hands an empty, array, sequence or single-filter start straight to the base
 * class.
 */
using ER.Shared.Settings.Filters;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[CollectionDataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterCollectionRecipients : FilterCollection
	{
		#region Constructors.
		public FilterCollectionRecipients() {}

		public FilterCollectionRecipients(params Filter[] filters) : base(filters) {}

		public FilterCollectionRecipients(IEnumerable<Filter> filters) : base(filters) {}

		public FilterCollectionRecipients(Filter filter) : base(filter) {}
		#endregion
	}
}
