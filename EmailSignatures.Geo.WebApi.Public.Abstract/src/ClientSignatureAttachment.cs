/*
 * Holds one signature attachment as a file name and its raw bytes.
 */
namespace EmailSignatures.Geo.WebApi.Public.Abstract
{
    public class ClientSignatureAttachment
    {
        public string FileName { get; set; }
        public byte[] Payload { get; set; }

        public ClientSignatureAttachment ()
        {
        }
    }
}
