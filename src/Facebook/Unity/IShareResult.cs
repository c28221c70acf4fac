namespace Facebook.Unity
{
    /// <summary>
    /// Result of a share request.
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the post identifier.
        /// </summary>
        /// <value>The post identifier.</value>
        string PostId { get; }
    }
}
