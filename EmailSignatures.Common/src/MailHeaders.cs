/*
 * Header names kept as constants, so code refers to fields rather than literals. They cover
 * standard message fields, Exchange cross-tenant and cross-premises headers, DKIM and ARC signing
 * headers, Auto-Submitted, and the service's own X- markers. Mail header names are
 * case-insensitive, so comparisons against these should ignore case.
 */
namespace EmailSignatures.Common
{
	/// <summary>
	/// Header names used when reading and writing messages; the X-CalneLia ones are set by this
	/// service itself.
	/// </summary>
	public class MailHeaders
	{
		public const string MessageID = "Message-ID";
		public const string From = "From";
		public const string To = "To";
		public const string Cc = "Cc";
		public const string Subject = "Subject";
		public const string CrossTenantId = "X-MS-Exchange-CrossTenant-id";
		public const string CrossPremisesBcc = "X-MS-Exchange-CrossPremises-BCC";
		public const string OriginatorOrg = "X-OriginatorOrg";
		public const string CalneLiaFrom = "X-CalneLia-From";
		public const string CalneLiaRcptTo = "X-CalneLia-Rcpt-To";
		/// <summary>
		/// Unlike the neighbouring markers, this name has no hyphen before Processed; use the
		/// constant rather than retyping it.
		/// </summary>
		public const string CalneLiaProcessed = "X-CalneLiaProcessed";
		public const string CalneLiaClientSignatureInserted = "X-CalneLia-ClientSignature-Inserted";
		public const string CalneLiaMessageId = "X-CalneLia-MessageID";
		public const string Received = "Received";
		public const string AutoSubmitted = "Auto-Submitted";
		public const string DKIMSignature = "DKIM-Signature";
		public const string ARCMessageSignature = "ARC-Message-Signature";
		public const string ARCAuthenticationResults = "ARC-Authentication-Results";
		public const string ARCSeal = "ARC-Seal";
		public const string References = "References";
	}
}
