using System;

namespace EVVEREL.Patterns
{
	/// <summary>
	/// Argument checks that throw the argument exception their names say. Not static, so the older
	/// C2Common.Ensure name can derive from it and reach the same methods.
	/// </summary>
	public class Ensure
	{
		protected Ensure() {}

		/// <summary>
		/// Throws ArgumentNullException when the value is null.
		/// </summary>
		public static void ParamNotNull(object value, string strParamName)
		{
			if(value == null)
				throw new ArgumentNullException(strParamName);
		}

		/// <summary>
		/// Throws ArgumentNullException when the text is null and ArgumentException when it is
		/// empty.
		/// </summary>
		public static void ParamNotNullOrEmpty(string strValue, string strParamName)
		{
			ParamNotNull(strValue, strParamName);
			if(strValue.Length == 0)
				throw new ArgumentException("Value cannot be empty.", strParamName);
		}
	}
}
