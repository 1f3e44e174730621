/*
 * Deserializes a configuration string as JSON into the requested type with Json.NET. It suits
 * array or object settings chosen through the attribute's Parser.
 */
using System;

using Newtonsoft.Json;

namespace EVVEREL.Configuration.Parsers
{
    public class JsonParser : IParser
    {
        public T Parse<T>(string strValue)
        {
            return (T)Parse(strValue, typeof(T));
        }

        public object Parse(string strValue, Type type)
        {
            return JsonConvert.DeserializeObject(strValue, type);
        }
    }
}
