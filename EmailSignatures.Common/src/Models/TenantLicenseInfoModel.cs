using System;

namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// License state of a tenant.
    /// </summary>
    public class TenantLicenseInfoModel
    {
        /// <summary>
        /// License key of tenant.
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Expiration of license key.
        /// </summary>
        public DateTime ExpiresOn { get; set; }

        /// <summary>
        /// Max number of used seats.
        /// </summary>
        public int SeatsCount { get; set; }

        /// <summary>
        /// Subscription id of license key in purchase platform.
        /// </summary>
        public string SubscriptionId { get; set; }

        public bool Blocked { get; set; }

        /// <summary>
        /// Compared with local time when read, so the value changes as time passes without any
        /// other change.
        /// </summary>
        public bool Expired => ExpiresOn < DateTime.Now;

        /// <summary>
        /// A blank key marks a trial, whatever the expiry date is.
        /// </summary>
        public bool IsTrial => string.IsNullOrWhiteSpace(LicenseKey);


        public TenantLicenseInfoModel()
        {
        }

        /// <summary>
        /// Stores the given values as they are; seat and expiry limits are not checked here.
        /// </summary>
        public TenantLicenseInfoModel(string strLicenseKey, DateTime expiresOn, int iSeatsCount, string strSubscriptionId, bool bBlocked)
        {
            LicenseKey = strLicenseKey;
            ExpiresOn = expiresOn;
            SeatsCount = iSeatsCount;
            SubscriptionId = strSubscriptionId;
            Blocked = bBlocked;
        }
    }
}
