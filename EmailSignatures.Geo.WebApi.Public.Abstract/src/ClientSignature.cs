/*
 * Carries one signature in HTML, plain-text and RTF forms, with attachments and Outlook options;
 * the constructor sets only ID and DisplayName.
 */
using System.Collections.Generic;

namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    public class ClientSignature
    {
        public string ID { get; set; }
        public string DisplayName { get; set; }

        public string Html { get; set; }
        public string PureText { get; set; }
        public string Rtf { get; set; }

        /// <summary>
        /// A public field rather than a property; it starts as an empty list, so adding needs no
        /// null check.
        /// </summary>
        public List<ClientSignatureAttachment> Attachments = new List<ClientSignatureAttachment>();
        public ClientSignatureOutlookOptions OutlookOptions { get; set; } = new ClientSignatureOutlookOptions();

        public ClientSignature (string strID, string strDisplayName)
        {
            ID = strID;
            DisplayName = strDisplayName;
        }

        
    }
}
