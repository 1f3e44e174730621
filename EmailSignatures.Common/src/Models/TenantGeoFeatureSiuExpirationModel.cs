/*
 * Pairs a tenant identifier with an expiry time; Valid requires a non-blank identifier and an
 * expiry other than DateTime.MinValue, the default of an unset value.
 */
using System;

namespace EmailSignatures.Common.Models
{
    public class TenantGeoFeatureSiuExpirationModel
    {
        public string TenantID { get; set; }

        public DateTime ExpiresOn { get; set; }

        public bool Valid()
        {
            return !string.IsNullOrWhiteSpace(TenantID) && ExpiresOn != DateTime.MinValue;
        }

        public override string ToString()
        {
            return $"{TenantID}:{ExpiresOn}";
        }
    }
}
