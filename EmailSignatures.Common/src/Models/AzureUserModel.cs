/*
 * Lightweight user record of object identifier, display name and primary e-mail address, settable
 * through properties or the three-argument constructor, which stores each value unchecked.
 */
namespace EmailSignatures.Common.Models
{
    public class AzureUserModel
    {
        public string ObjectID { get; set; }

        public string DisplayName { get; set; }

        public string PrimaryEmailAddress { get; set; }

        public AzureUserModel()
        {
        }

        public AzureUserModel(string strObjectID, string strDisplayName, string strPrimaryEmailAddress)
        {
            ObjectID = strObjectID;
            DisplayName = strDisplayName;
            PrimaryEmailAddress = strPrimaryEmailAddress;
        }
    }
}
