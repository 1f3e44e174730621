namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// Per tenant feature switches.
    /// </summary>
    public class TenantFeaturesModel
    {
        /// <summary>
        /// Indicates if ClientBuy is available to this tenant.
        /// </summary>
        public bool BuyEnabled { get; set; }

        /// <summary>
        /// Indicates if wizard is active and displayed for this tenant.
        /// </summary>
        public bool WizardActive { get; set; }

        /// <summary>
        /// Indicates if Signatures Preview Addin on Outlook Web App is enabled.
        /// </summary>
        public bool SignaturesPreviewAddinEnabled { get; set; }

        /// <summary>
        /// Indicates if SentItems addin on Outlook Web App and Outlook Mac is enabled.
        /// </summary>
        public bool SentItemsUpdateEnabled { get; set; }

        /// <summary>
        /// Indicates if use of customAttributes for applying signature is enabled.
        /// </summary>
        public bool CustomAttributesEnabled { get; set; }

        /// <summary>
        /// Indicates if tenant can apply his own certificate's chain for stamping signatures
        /// </summary>
        public bool IndividualCertificatesEnabled { get; set; }


        /// <summary>
        /// Every feature is off unless it is set explicitly.
        /// </summary>
        public TenantFeaturesModel()
        {
            BuyEnabled = false;
            WizardActive = false;
            SignaturesPreviewAddinEnabled = false;
            SentItemsUpdateEnabled = false;
            CustomAttributesEnabled = false;
            IndividualCertificatesEnabled = false;
        }
    }
}
