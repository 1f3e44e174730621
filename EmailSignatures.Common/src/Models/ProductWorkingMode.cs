namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// The working mode of the product.
    /// </summary>
    public enum ProductWorkingMode
    {
        /// <summary>
        /// Zero is the default, so an unset value means Retail.
        /// </summary>
        Retail = 0,

        Failover = 1,
    }
}
