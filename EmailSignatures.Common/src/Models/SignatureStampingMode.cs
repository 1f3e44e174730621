namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// The way in which signatures are stamped.
    /// </summary>
    public enum SignatureStampingMode
    {
        /// <summary>
        /// Zero is the default, so an unset value means ServerSide.
        /// </summary>
        ServerSide = 0,

        ClientSide = 1,

        Hybrid = 2,
    }
}
