/*
 * Distinct FilterCollection type whose only role is its own contract name in serialized rules. Its
 * constructors pass no filters, a params array, a sequence or a single filter to FilterCollection.
 */
using ER.Shared.Settings.Filters;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[CollectionDataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterCollectionRecipient : FilterCollection
	{
		#region Constructors.
		public FilterCollectionRecipient() {}

		public FilterCollectionRecipient(params Filter[] filters) : base(filters) {}

		public FilterCollectionRecipient(IEnumerable<Filter> filters) : base(filters) {}

		public FilterCollectionRecipient(Filter filter) : base(filter) {}
		#endregion
	}
}
