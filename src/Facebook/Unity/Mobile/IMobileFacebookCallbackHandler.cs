namespace Facebook.Unity.Mobile
{
    /// <summary>
    /// Common interface to print callback methods along with mobile specific callback.
    /// </summary>
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        /// <summary>
        /// Called when [app invite complete].
        /// </summary>
        void OnAppInviteComplete(string message);

        /// <summary>
        /// Called when [fetch deferred application link complete].
        /// </summary>
        void OnFetchDeferredAppLinkComplete(string message);

        /// <summary>
        /// Called when [refresh current access token complete].
        /// </summary>
        void OnRefreshCurrentAccessTokenComplete(string message);
    }
}
