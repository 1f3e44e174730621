using System.Runtime.Serialization;

namespace EVVEREL.PlaceholdersConditional
{
	/// <summary>
	/// A conditional placeholder as it may be stored inside a rule; Rule lists it as a known type.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class PlaceholderConditional
	{
	}
}
