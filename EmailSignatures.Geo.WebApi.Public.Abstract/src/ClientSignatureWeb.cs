/*
 * Web form of one signature: a single Body in the BodyType format, plus images.
 */
using System.Collections.Generic;

namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    public class ClientSignatureWeb
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }

        public string Body { get; set; }
        public MailBodyFormat BodyType { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until set.
        /// </summary>
        public List<ClientSignatureWebImage> Images { get; set; }




    }
}
