/*
 * Every field is nullable or a reference, so any subset of expiry, seat count and license key can
 * be supplied.
 */
using System;

namespace EmailSignatures.Common.Models
{
    public class TenantLicenseInfoUpdateModel
    {
        public DateTime? ExpiresOn { get; set; }

        public int? SeatsCount { get; set; }

        public string LicenseKey { get; set; }
    }
}
