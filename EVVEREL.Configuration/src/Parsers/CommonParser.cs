/*
 * Converts strings through the target type's TypeDescriptor converter using invariant culture, so
 * "1.5" reads as 1.5 under any locale; the generic overload only casts.
 */
using System;
using System.ComponentModel;

namespace EVVEREL.Configuration.Parsers
{
    public class CommonParser : IParser
    {
        public T Parse<T>(string strValue)
        {
            return (T)Parse(strValue, typeof(T));
        }

        public object Parse(string strValue, Type type)
        {
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(strValue);
        }
    }
}
