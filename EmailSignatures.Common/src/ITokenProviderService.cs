namespace EmailSignatures.Common
{
    /// <summary>
    /// Provides access tokens.
    /// </summary>
    public interface ITokenProviderService
    {
        /// <summary>
        /// Gets an access token for the Graph API.
        /// </summary>
        string GetAccessTokenForGraph();
    }
}
