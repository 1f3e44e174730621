/*
 * One image carried as a media type, a name and Base64-encoded content.
 */
namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    public class ClientSignatureWebImage
    {
        public string MediaType { get; set; }
        public string Name { get; set; }

        public string PayloadBase64 { get; set; }

    }
}
