/*
 * Filter holding a single subject text; IsValid returns true even when Value is null or empty.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings.Filters;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterSubjectContains : Filter
	{
		[DataMemberAttribute]
		public string Value { get; set; }

		public override bool IsValid()
		{
			return true;
		}

		public FilterSubjectContains() {}
	}
}
