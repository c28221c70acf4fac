using System;
namespace Facebook.Unity
{
    /// <summary>
    /// Delegate called when the SDK is fully initialized and ready
    /// </summary>
    public delegate void InitDelegate();
}
