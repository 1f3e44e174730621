/*
 * Carries one directory group's object identifier, display name, e-mail address and its
 * security-enabled and mail-enabled flags; the parameterless constructor leaves every property at
 * its default for serializers or object initializers.
 */
namespace EmailSignatures.Common.Models
{
    public class AzureGroupModel
    {
        public string ObjectID { get; set; }

        public string DisplayName { get; set; }

        public string EmailAddress { get; set; }

        public bool IsSecurityEnabled { get; set; }

        public bool IsMailEnabled { get; set; }


        public AzureGroupModel()
        {
        }

        /// <summary>
        /// Copies each argument to its property without checks, so null strings stay null.
        /// </summary>
        public AzureGroupModel(string strObjectID, string strDisplayName, string strEmailAddress, bool bSecurityEnabled, bool bMailEnabled)
        {
            ObjectID = strObjectID;
            DisplayName = strDisplayName;
            EmailAddress = strEmailAddress;
            IsSecurityEnabled = bSecurityEnabled;
            IsMailEnabled = bMailEnabled;
        }
    }
}
