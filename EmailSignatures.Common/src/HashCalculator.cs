/*
 * Returns the SHA-256 of the string's UTF-8 bytes as 64 lowercase hex characters. The format "x2"
 * pads each byte to two digits, so 10 becomes "0a".
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace EmailSignatures.Common
{
	public static class HashCalculator
	{
		public static string CalculateHash(string strData)
		{
			using(SHA256 alg = SHA256.Create())
			{
				return alg.ComputeHash(Encoding.UTF8.GetBytes(strData))
						  .Select(b => b.ToString("x2"))
						  .Aggregate(new StringBuilder(), (sb, b) => sb.Append(b), sb => sb.ToString());
			}
		}
	}
}
