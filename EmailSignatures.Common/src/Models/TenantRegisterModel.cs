namespace EmailSignatures.Common.Models
{
    ///<remarks>
    /// Id if this model represents a request body for POST Api/Tenant/Register method.
    ///</remarks>
    public class TenantRegisterModel
    {
        /// <summary>
        /// The name of the company used in CalneLia portal.
        /// </summary>
        public string CalneLiaAccountName { get; set; }

        /// <summary>
        /// The e-mail address of the person who registers the company.
        /// </summary>
        public string ContactPersonEmail { get; set; }

        /// <summary>
        /// The first name of the person who registers the company.
        /// </summary>
        public string ContactPersonFirstName { get; set; }

        /// <summary>
        /// The last name of the person who registers the company.
        /// </summary>
        public string ContactPersonLastName { get; set; }

        #region Added after Microsoft voting

        /// <summary>
        /// The number of users on the tenant.
        /// </summary>
        public int NumberOfUsers { get; set; }

        /// <summary>
        /// The country of the tenant.
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// The phone number of a contact person from the tenant.
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// The comments of a contact person from the tenant.
        /// </summary>
        public string ContactPersonComments { get; set; }

        /// <summary>
        /// The geographical area of the tenant.
        /// </summary>
        public string Geolocation { get; set; }

        #endregion


        /// <summary>
        /// Parameterless constructor for binding the request body.
        /// </summary>
        public TenantRegisterModel()
        {
        }

        /// <summary>
        /// Fills only the account and contact fields. The fields in the region above keep their
        /// defaults, with NumberOfUsers at 0.
        /// </summary>
        public TenantRegisterModel(string strCalneLiaAccountName, string strContactPersonEmail, string strContactPersonFirstName, string strContactPersonLastName)
        {
            CalneLiaAccountName = strCalneLiaAccountName;
            ContactPersonEmail = strContactPersonEmail;
            ContactPersonFirstName = strContactPersonFirstName;
            ContactPersonLastName = strContactPersonLastName;
        }
    }
}
