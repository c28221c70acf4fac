namespace Facebook.Unity
{
    /// <summary>
    /// Delegate to pause unity.
    /// </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
