namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// Request body carrying a license key to activate.
    /// </summary>
    public class TenantActivateLicenseModel
    {
        /// <summary>
        /// License key to verify and activate.
        /// </summary>
        public string LicenseKey { get; set; }
    

        public TenantActivateLicenseModel()
        {
        }

        public TenantActivateLicenseModel(string strLicenseKey)
        {
            LicenseKey = strLicenseKey;
        }
    }
}
