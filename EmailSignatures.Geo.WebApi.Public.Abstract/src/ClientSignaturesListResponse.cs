using System.Collections.Generic;

namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    public class ClientSignaturesListResponse
    {
        /// <summary>
        /// Compare with the previous hash to detect changes.
        /// </summary>
        public string SignaturesHash { get; set; }

        /// <summary>
        ///  If set this indicates the min time before check for signature changes. The api client/app should respect this and not ask for evalapply before
        ///  each mail compose/create/new/reply session
        /// </summary>

        public int BackOffTime { get; set; } = 3600;  // seconds, 1 hour

        /// <summary>
        /// Getter only; Newtonsoft.Json fills the existing list on deserialization.
        /// </summary>
        public List<ClientSignature> Signatures { get; } = new List<ClientSignature>();
    }
}
