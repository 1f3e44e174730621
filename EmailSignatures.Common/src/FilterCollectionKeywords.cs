/*
 * FilterCollection subtype with no members of its own, so serialized data records which kind of
 * collection it is. The constructors forward an empty start, an array, a sequence or a single
 * filter to the base.
 */
using ER.Shared.Settings.Filters;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[CollectionDataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterCollectionKeywords : FilterCollection
	{
		#region Constructors.
		public FilterCollectionKeywords() {}

		public FilterCollectionKeywords(params Filter[] filters) : base(filters) {}

		public FilterCollectionKeywords(IEnumerable<Filter> filters) : base(filters) {}

		public FilterCollectionKeywords(Filter filter) : base(filter) {}
		#endregion
	}
}
