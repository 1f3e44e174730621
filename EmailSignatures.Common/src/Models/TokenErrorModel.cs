/*
 * Counts token errors for one tenant: the tenant identifier and number of errors, set by property
 * or by the two-argument constructor.
 */
namespace EmailSignatures.Common.Models
{
    public class TokenErrorModel
    {
        public string TenantID { get; set; }

        public int ErrorsCount { get; set; }


        public TokenErrorModel()
        {
        }

        public TokenErrorModel(string strTenantID, int iErrorsCount)
        {
            TenantID = strTenantID;
            ErrorsCount = iErrorsCount;
        }
    }
}
