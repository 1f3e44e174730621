/*
 * Client-signature settings for a tenant: web API address, disable and block flags, and an
 * optional error message.
 */
namespace EmailSignatures.Common.Models
{
    public class TenantInfoClientSignaturesModel
    {
        public string LocalWebApiUrl { get; set; }

        public bool ClientSignaturesDisabled { get; set; }

        public bool VstoAddinBlocked { get; set; }

        public string ErrorMessage { get; set; } // Optional
    }
}
