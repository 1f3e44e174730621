/*
 * Describes a registered tenant: identity, contact, registration time, stamping service address,
 * SMTP certificate subjects, smarthost, geolocation, stamping mode and an optional admin panel
 * token. The ten-argument constructor fills everything but the token and falls back to the tenant
 * ID for an empty display name. The eleven-argument constructor chains to it and then adds the
 * token.
 */
using System;

namespace EmailSignatures.Common.Models
{
    public class TenantInfoModel
    {
        /// <summary>
        /// The unique ID of the tenant.
        /// </summary>
        public string TenantID { get; set; }

        public string DisplayName { get; set; }

        public string ContactPerson { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so the parameterless constructor leaves it at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime RegistrationTime { get; set; }

        /// <summary>
        /// The address of the Signature Stamping Service (SSS) for the tenant.
        /// </summary>
        public string LocalWebApiUrl { get; set; }

        public string CertSubjectSmtpServer { get; set; }

        public string CertSubjectSmtpSender { get; set; }

        public string SmtpSmarthostAdress { get; set; }

        public string Geolocation { get; set; }

        public SignatureStampingMode SignatureStampingMode { get; set; }

        public string AdminPanelAccessToken { get; set; }


        public TenantInfoModel()
        {
        }

        /// <summary>
        /// Stores every argument unchecked, in the same order as the parameters.
        /// </summary>
        public TenantInfoModel(string strTenantID, string strDisplayName, string strContactPerson, DateTime registrationTime, string strLocalWebApiUrl,
                               string strCertSubjectServer, string strCertSubjectSender, string strStmpSmarthostAddress, string strGeolocation, SignatureStampingMode signatureStampingMode)
        {
            TenantID = strTenantID;
            DisplayName = strDisplayName;
            ContactPerson = strContactPerson;
            RegistrationTime = registrationTime;
            LocalWebApiUrl = strLocalWebApiUrl;
            CertSubjectSmtpServer = strCertSubjectServer;
            CertSubjectSmtpSender = strCertSubjectSender;
            SmtpSmarthostAdress = strStmpSmarthostAddress;
            Geolocation = strGeolocation;
            SignatureStampingMode = signatureStampingMode;

            // A null or empty display name is replaced by the tenant ID, e.g. ("abc", "", ...)
            // yields DisplayName "abc"; a whitespace-only name is kept, and a null tenant ID
            // leaves the name null.
            if (string.IsNullOrEmpty(DisplayName))
            {
                DisplayName = TenantID;
            }
        }

        public TenantInfoModel(string strTenantID, string strDisplayName, string strContactPerson, DateTime registrationTime, string strLocalWebApiUrl, string strCertSubjectServer,
                               string strCertSubjectSender, string strStmpSmarthostAddress, string strGeolocation, SignatureStampingMode signatureStampingMode,
                               string strAdminPanelAccessToken)
            : this(strTenantID, strDisplayName, strContactPerson, registrationTime, strLocalWebApiUrl, strCertSubjectServer, strCertSubjectSender, strStmpSmarthostAddress,
                   strGeolocation, signatureStampingMode)
        {
            // Runs after the chained constructor, so the display-name fallback has already been
            // applied when the token is set.
            AdminPanelAccessToken = strAdminPanelAccessToken;
        }
    }
}
