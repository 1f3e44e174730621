using System;

namespace EmailSignatures.Common
{
    /// <summary>
    /// Text search location.
    /// </summary>
    [Flags]
    public enum EnumTextSearchLocation : int { locationSubject = 1, locationBody = 2 };

    /// <summary>
    /// The types of recipients.
    /// </summary>
    public enum RecipientsType
    {
        /// <summary>
        /// Internal recipient.
        /// </summary>
        Internal,

        /// <summary>
        /// External recipient.
        /// </summary>
        External
    }
}
