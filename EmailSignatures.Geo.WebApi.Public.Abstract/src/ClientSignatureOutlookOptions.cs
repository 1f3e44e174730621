namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    /// <summary>
    /// All three flags default to false, so nothing in Outlook changes unless set.
    /// </summary>
    public class ClientSignatureOutlookOptions
    {
        /// <summary>
        /// Sets primary signature on new mails in Outlook
        /// </summary>
        public bool DefaultSignatureNewMessages { get; set; }

        /// <summary>
        /// Sets primary signature on reply mails in Outlook
        /// </summary>
        public bool DefaultSignatureReplyMessages { get; set; }


        /// <summary>
        /// All signatures will be deleted in Outlook. Use this only you need it!
        /// </summary>
        public bool DeleteExistingSignatures { get; set; }
    }
}
