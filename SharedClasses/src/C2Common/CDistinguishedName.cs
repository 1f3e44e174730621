using System.Runtime.Serialization;

namespace C2Common.AD
{
	/// <summary>
	/// The name of a directory object (a distinguished name or an object id), kept as text.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class CDistinguishedName
	{
		public CDistinguishedName() : this(string.Empty) {}

		public CDistinguishedName(string strValue)
		{
			Value = strValue;
		}

		[DataMember]
		public string Value { get; set; }

		public override string ToString()
		{
			return Value;
		}
	}
}
