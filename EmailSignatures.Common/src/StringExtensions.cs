/*
 * Copies a string's characters one by one into a new SecureString, rejecting null input through
 * Ensure.ParamNotNull; the result is not made read-only and the caller must dispose it.
 */
using C2Common;
using System.Security;

namespace EmailSignatures.Common
{
    public static class StringExtensions
    {
        public static SecureString ToSecureString(this string value)
        {
            Ensure.ParamNotNull(value, nameof(value));

            var result = new SecureString();
            foreach (var c in value.ToCharArray())
                result.AppendChar(c);

            return result;
        }
    }
}
