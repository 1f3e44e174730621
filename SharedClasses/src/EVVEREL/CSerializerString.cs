using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace EVVEREL.Serializers
{
	/// <summary>
	/// Turns objects into DataContractSerializer XML text and back.
	/// </summary>
	public class CSerializerString<T> where T : class, new()
	{
		protected CSerializerString() {}

		/// <summary>
		/// Gives the DataContractSerializer XML of obj, without an XML declaration.
		/// </summary>
		public static string SerializeWcf(T obj)
		{
			var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
			using(var stringWriter = new StringWriter())
			{
				using(var xmlWriter = XmlWriter.Create(stringWriter, settings))
				{
					new DataContractSerializer(typeof(T)).WriteObject(xmlWriter, obj);
				}
				return stringWriter.ToString();
			}
		}

		/// <summary>
		/// Reads the XML written by SerializeWcf; null, blank or unreadable text gives a new T.
		/// </summary>
		public static T DeserializeSafeWcf(string strXml)
		{
			if(string.IsNullOrWhiteSpace(strXml))
				return new T();

			try
			{
				using(var xmlReader = XmlReader.Create(new StringReader(strXml)))
				{
					return (new DataContractSerializer(typeof(T)).ReadObject(xmlReader) as T) ?? new T();
				}
			}
			catch(SerializationException)
			{
				return new T();
			}
			catch(XmlException)
			{
				return new T();
			}
		}
	}
}
