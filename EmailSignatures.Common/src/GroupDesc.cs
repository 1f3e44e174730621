/*
 * Serializable pair of a group object ID and a display name. A default instance has ObjectID set
 * to Guid.Empty and DisplayName set to null.
 */
using System;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
	[DataContractAttribute(Namespace = "http://www.calnelia.com")]
	public class GroupDesc
	{
		[DataMemberAttribute]
		public Guid ObjectID { get; set; }

		[DataMemberAttribute]
		public string DisplayName { get; set; }

		public GroupDesc() { }

		public GroupDesc(Guid objectID, string strDisplayName)
		{
			ObjectID = objectID;
			DisplayName = strDisplayName;
		}
	}
}
