/*
 * Diagnostic snapshot of a tenant: license and token presence and used seat count.
 */
namespace EmailSignatures.Common.Models
{
    public class TenantDiagsModel
    {
        public bool HasLicense { get; set; }

        public bool HasTokens { get; set; }

        public int UsedLicenseSeatsCount { get; set; }
    }
}
