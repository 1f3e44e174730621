using System.Collections.Generic;

namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// A tenant id with the list of its domains.
    /// </summary>
    public class TenantDomainsModel
    {
        /// <summary>
        /// The unique ID of the tenant.
        /// </summary>
        public string TenantID { get; set; }

        /// <summary>
        /// All domains of a specified tenant.
        /// </summary>
        public IEnumerable<string> Domains { get; set; }
    }
}
