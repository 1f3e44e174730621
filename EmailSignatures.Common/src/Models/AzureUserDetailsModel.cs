/*
 * Holds a flat set of a directory user's profile values as strings: identity, names, address,
 * phone numbers and mail data. It also carries the user's photo bytes and an attached attribute
 * list, and the parameterless constructor leaves every property unset.
 */
namespace EmailSignatures.Common.Models
{
    public class AzureUserDetailsModel
    {
        public string ObjectID { get; set; }

        public string TenantID { get; set; }

        public string DisplayName { get; set; }

        public string City { get; set; }

        public string CompanyName { get; set; }

        public string Country { get; set; }

        public string Department { get; set; }

        public string FacsimileTelephoneNumber { get; set; }

        public string GivenName { get; set; }

        public string JobTitle { get; set; }

        public string Mail { get; set; }

        public string MailNickname { get; set; }

        public string Mobile { get; set; }

        public string OtherMails { get; set; }

        public string PhysicalDeliveryOfficeName { get; set; }

        public string PostalCode { get; set; }

        public string ProxyAddresses { get; set; }

        public string State { get; set; }

        public string StreetAddress { get; set; }

        public string Surname { get; set; }

        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Raw image bytes with no format recorded here; null when no photo was set.
        /// </summary>
        public byte[] ThumbnailPhoto { get; set; }

        public string UserPrincipalName { get; set; }

        /// <summary>
        /// Not created by the constructor, so it stays null until assigned, unlike
        /// UserAttributesModel's own list.
        /// </summary>
        public UserAttributesModel Attributes { get; set; }


        public AzureUserDetailsModel()
        {
        }
    }
}
