/*
 * A mutable pair of string properties: a name and a value.
 */
namespace EmailSignatures.Common.Models
{
    public class UserAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
