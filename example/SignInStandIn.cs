using EmailSignatures.Common;

namespace EmailSignatures.Example
{
	/// <summary>
	/// STAND-IN for sign-in: no token service is called; the "token" is the user's e-mail address,
	/// which is what the service stub accepts.
	/// </summary>
	public class SignInStandIn : ITokenProviderService
	{
		private readonly string m_strUserAddress;

		public SignInStandIn(string strUserAddress)
		{
			m_strUserAddress = strUserAddress;
		}

		public string GetAccessTokenForGraph()
		{
			return m_strUserAddress;
		}
	}
}
