using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// Object that is passed to callback calls for IFacebook.GetDeferredAppLink.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the URL which was passed into the app.
        /// </summary>
        /// <remarks>
        /// See <see href="https://developers.facebook.com/docs/applinks/"/> for more information on
        /// configuring your app and the server to support these links.
        /// </remarks>
        string Url { get; }

        /// <summary>
        /// Gets the target url for the app link.
        /// </summary>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the referer data for the app link.
        /// </summary>
        string Ref { get; }

        /// <summary>
        /// Gets a dictionary of extra parameters that were passed in the app link data structure.
        /// </summary>
        IDictionary<string, object> Extras { get; }
    }
}
