/*
 * Filter carrying a single RecipientsType value, set through the constructor or the serialized
 * Value property. IsValid always returns true, so any value passes validation.
 */
using ER.Shared.Settings.Filters;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterRecipientsType : Filter
	{
		private RecipientsType m_value;

		public FilterRecipientsType() { }

		public FilterRecipientsType(RecipientsType value)
		{
			m_value = value;
		}

		[DataMemberAttribute]
		public RecipientsType Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		public override bool IsValid()
		{
			return true;
		}
	}
}
