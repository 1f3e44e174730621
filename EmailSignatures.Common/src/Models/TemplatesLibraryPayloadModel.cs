/*
 * Wraps a templates library payload string, stored exactly as passed to the constructor.
 */
namespace EmailSignatures.Common.Models
{
    public class TemplatesLibraryPayloadModel
    {
        public string Payload { get; set; }


        public TemplatesLibraryPayloadModel(string strPayload)
        {
            Payload = strPayload;
        }
    }
}
