/*
 * Filter holding keywords to look for and where to look, defaulting to the body. Each nested
 * Keyword pairs its text with a flag for removing it from the message. That flag is left out of
 * serialized output when it is false, and reads back as false. IsValid accepts any state,
 * including a null Keywords array.
 */
using ER.Shared.Settings.Filters;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterFindKeyword : Filter
	{
		[DataContractAttribute(Namespace = "http://www.calnelia.com", Name = "Keyword")]
		public class Keyword
		{
			[DataMemberAttribute]
			public string Value { get; set; }
			[DataMemberAttribute(EmitDefaultValue = false)]
			public bool RemoveFromMessage { get; set; }

			public Keyword()
			{
				RemoveFromMessage = false;
			}

			public Keyword(string strValue, bool bRemoveFromMessage)
			{
				this.Value = strValue;
				this.RemoveFromMessage = bRemoveFromMessage;
			}
		}

		[DataMemberAttribute]
		public Keyword[] Keywords { get; set; }

		[DataMemberAttribute]
		public EnumTextSearchLocation Location
		{
			get { return m_location; }
			set { m_location = value; }
		}
		/// <summary>
		/// DataContractSerializer runs no initializers, so this default applies only to constructed
		/// instances. Deserialized ones take Location from the data.
		/// </summary>
		private EnumTextSearchLocation m_location = EnumTextSearchLocation.locationBody;

		public override bool IsValid()
		{
			return true;
		}

		public FilterFindKeyword() {}
	}
}
