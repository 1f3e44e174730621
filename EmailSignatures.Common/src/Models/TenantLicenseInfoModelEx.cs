using System.Collections.Generic;

namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// License info together with seat usage.
    /// </summary>
    public class TenantLicenseInfoModelEx : TenantLicenseInfoModel
    {
        /// <summary>
        /// Number of user seats used.
        /// </summary>
        public int UsedSeatsCount { get; set; }

        /// <summary>
        /// Lista zasobow (uzytkownikow lub grupy), ktore posrednio lub bezposrednio pobieraja licencje.
        /// </summary>
        public IEnumerable<string> UsedSeats { get; set; }


        public TenantLicenseInfoModelEx()
        {
        }

        /// <summary>
        /// Copies the base fields except Blocked, which stays false. UsedSeats stays null.
        /// </summary>
        public TenantLicenseInfoModelEx(TenantLicenseInfoModel licenseInfoModel, int iUsedSeatsCount)
        {
            LicenseKey = licenseInfoModel.LicenseKey;
            ExpiresOn = licenseInfoModel.ExpiresOn;
            SeatsCount = licenseInfoModel.SeatsCount;
            SubscriptionId = licenseInfoModel.SubscriptionId;
            UsedSeatsCount = iUsedSeatsCount;
        }
    }
}
