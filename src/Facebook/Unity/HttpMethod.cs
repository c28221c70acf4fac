namespace Facebook.Unity
{
    /// <summary>
    /// The Http method of the request.
    /// </summary>
    /// <remarks>Only GET and POST are currently supported.</remarks>
    public enum HttpMethod
    {
        /// <summary>
        /// Get method.
        /// </summary>
        GET = 0,

        /// <summary>
        /// Post method.
        /// </summary>
        POST = 1,

        /// <summary>
        /// Delete method.
        /// </summary>
        DELETE = 2,
    }
}
