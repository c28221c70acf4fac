namespace Facebook.Unity
{
    /// <summary>
    /// Internal result interface for tracking results between AsyncRequestStrings and WWW callbacks.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the callback identifier.
        /// </summary>
        string CallbackId { get; }
    }
}
