namespace Facebook.Unity.Mobile.Android
{
    /// <summary>
    /// Determines actions that can be performed on AndroidJavaClass.
    /// </summary>
    internal interface IAndroidJavaClass
    {
        /// <summary>
        /// Calls the static.
        /// </summary>
        T CallStatic<T>(string methodName);

        /// <summary>
        /// Calls the static.
        /// </summary>
        void CallStatic(string methodName, params object[] args);
    }
}
