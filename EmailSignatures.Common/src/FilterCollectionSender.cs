/*
 * FilterCollection subtype that adds nothing except its own serialized type identity. The four
 * constructors forward no filters, an array, an enumerable or one filter to the base.
 */
using ER.Shared.Settings.Filters;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[CollectionDataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterCollectionSender : FilterCollection
	{
		#region Constructors.
		public FilterCollectionSender() {}

		public FilterCollectionSender(params Filter[] filters) : base(filters) {}

		public FilterCollectionSender(IEnumerable<Filter> filters) : base(filters) {}

		public FilterCollectionSender(Filter filter) : base(filter) {}
		#endregion
	}
}
