/*
 * User filter with no settings of its own; it is identified only by its serialized type.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings.Filters;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterAllUsers : FilterUser
	{
		public FilterAllUsers() {}
	}
}
