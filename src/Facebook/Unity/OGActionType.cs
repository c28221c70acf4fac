namespace Facebook.Unity
{
    /// <summary>
    /// Action type for an open graph action.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// The 'SEND' type.
        /// </summary>
        SEND,

        /// <summary>
        /// The 'ASKFOR' type.
        /// </summary>
        ASKFOR,

        /// <summary>
        /// The 'TURN' type.
        /// </summary>
        TURN,
    }
}
