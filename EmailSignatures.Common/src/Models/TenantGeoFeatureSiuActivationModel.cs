namespace EmailSignatures.Common.Models
{
    /// <summary>
    ///   Represents a seamless integration for Outlook (SIU) activation model.
    /// </summary>
    public class TenantGeoFeatureSiuActivationModel
    {
        /// <summary>
        /// Access token used to activate the feature.
        /// </summary>
        public string AccessToken { get; set; }


        public TenantGeoFeatureSiuActivationModel()
        {
        }

        public TenantGeoFeatureSiuActivationModel(string strAccessToken)
        {
            AccessToken = strAccessToken;
        }
    }
}
