/*
 * Client-side rule adding OutlookOptions, a set of three serialized flags for new messages,
 * replies and existing signatures. The property initializer does not run under
 * DataContractSerializer, and the base OnDeserialized does not set it. So OutlookOptions is null
 * when missing from loaded data.
 */
using ER.Shared.Settings;
using System.Runtime.Serialization;

namespace EmailSignatures.Common
{
    [DataContractAttribute(Namespace = "http://www.calnelia.com", Name = "RuleClientSide")]
    public class RuleClientSide : Rule
    {
        public RuleClientSide() : this(string.Empty) { }

        public RuleClientSide(string strName)
            : base(strName) { }

        [DataMemberAttribute]
        public RuleOutlookOptions OutlookOptions { get; set; } = new RuleOutlookOptions();
    }

	[DataContractAttribute(Namespace = "http://www.calnelia.com", Name = "RuleOutlookOptions")]
	public class RuleOutlookOptions
	{
		[DataMemberAttribute]
		public bool DefaultSignatureNewMessages { get; set; }

		[DataMemberAttribute]
		public bool DefaultSignatureReplyMessages { get; set; }

		[DataMemberAttribute]
		public bool DeleteExistingSignatures { get; set; }
	}
}
