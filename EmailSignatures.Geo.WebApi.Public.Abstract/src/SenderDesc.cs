/*
 * Identifies a mail sender by an Id and an SMTP address.
 */
namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    public class SenderDesc
    {
        public string Id { get; set; }
        public string SmtpAddress { get; set; }
    }
}
