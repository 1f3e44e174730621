/*
 * Carries only a lease identifier string for a rules transaction.
 */
using C2Common;

namespace EmailSignatures.Common.Models
{
    public class RulesTransactionModel
    {
        public string LeaseId { get; set; }
    }
}
