/*
 * Groups web signatures into separate HTML and text lists; both start as empty lists instead of
 * null.
 */
using System.Collections.Generic;

namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    public class ClientSignatureWebLists
    {
        public List<ClientSignatureWeb> SignaturesHtml { get; set; } = new List<ClientSignatureWeb>();
        public List<ClientSignatureWeb> SignaturesText { get; set; } = new List<ClientSignatureWeb>();

  
    }
}
