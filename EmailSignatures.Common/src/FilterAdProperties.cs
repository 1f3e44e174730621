/*
 * Filter collection with its own data contract name. Both constructors defer to FilterCollection,
 * and the second seeds it with the given filters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ER.Shared.Settings.Filters;

namespace EmailSignatures.Common
{
	[CollectionDataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterAdProperties : FilterCollection
	{
		public FilterAdProperties() {}
		public FilterAdProperties(IEnumerable<Filter> filters) : base(filters) {}
	}
}
