/*
 * Extends the group-membership filter with a stored group name. The parameterless constructor uses
 * an empty CDistinguishedName and the sender person type. The other wraps strObjectId and takes
 * the given person type.
 */
using C2Common.AD;
using ER.Shared.Settings.Filters;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class FilterUserIsMemberOfGroupEx : FilterUserIsMemberOfGroup
	{
		[DataMemberAttribute]
		public string GroupName { get; set; }

		public FilterUserIsMemberOfGroupEx()
			: base(new CDistinguishedName(), EnumPersonType.PersonTypeSender) { }

		public FilterUserIsMemberOfGroupEx(string strObjectId, EnumPersonType personType, string strGroupName)
			: base(new CDistinguishedName(strObjectId), personType)
		{
			GroupName = strGroupName;
		}
	}
}
