/*
 * Extends the directory-user filter with an email address and a display name stored beside the
 * object reference. The parameterless constructor uses an empty CDistinguishedName and the sender
 * person type. The other wraps strObjectId in a CDistinguishedName and takes the person type
 * given.
 */
using C2Common.AD;
using ER.Shared.Settings.Filters;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterUserIsAdUserEx : FilterUserIsAdUser
	{
		[DataMemberAttribute]
		public string EmailAddress { get; set; }

		[DataMemberAttribute]
		public string DisplayName { get; set; }

		public FilterUserIsAdUserEx()
			: base(new CDistinguishedName(), EnumPersonType.PersonTypeSender) { }

		public FilterUserIsAdUserEx(string strObjectId, EnumPersonType personType, string strEmailAddress, string strUserName)
			: base(new CDistinguishedName(strObjectId), personType)
		{
			EmailAddress = strEmailAddress;
			DisplayName = strUserName;
		}
	}
}
