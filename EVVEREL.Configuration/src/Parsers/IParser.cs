/*
 * Contract for turning a configuration string into a value of a requested type.
 */
using System;

namespace EVVEREL.Configuration.Parsers
{
    public interface IParser
    {
        T Parse<T>(string strValue);

        object Parse(string strValue, Type type);
    }
}
