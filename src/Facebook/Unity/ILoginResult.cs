namespace Facebook.Unity
{
    /// <summary>
    /// Result of a login request.
    /// </summary>
    public interface ILoginResult : IResult
    {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <returns>The access token.</returns>
        AccessToken AccessToken { get; }
    }
}
