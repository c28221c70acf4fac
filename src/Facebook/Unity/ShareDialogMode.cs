namespace Facebook.Unity
{
    /// <summary>
    /// Desired mode for launching a share.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// The default value. If the Facebook app is installed and supports the
        /// native share dialog, the user is prompted to share via the Facebook
        /// app; otherwise, the user is prompted to share via web browser.
        /// </summary>
        AUTOMATIC = 0,

        /// <summary>
        /// See Facebook.Unity.ShareDialogMode.AUTOMATIC.
        /// </summary>
        NATIVE = 1,

        /// <summary>
        /// The user is prompted to share via a browser.
        /// </summary>
        WEB = 2,

        /// <summary>
        /// The user is prompted to share via the Feed dialog in a browser.
        /// </summary>
        FEED = 3,
    }
}
