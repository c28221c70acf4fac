namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result of an app request dialog.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request id.
        /// </summary>
        /// <returns>The request id.</returns>
        string RequestID { get; }

        /// <summary>
        /// Gets the 'To' collection.
        /// </summary>
        /// <returns>The 'To' collection.</returns>
        IEnumerable<string> To { get; }
    }
}
