namespace Facebook.Unity
{
    /// <summary>
    /// Result of a group create request.
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the FB id.
        /// </summary>
        /// <returns>The FB id.</returns>
        string GroupId { get; }
    }
}
