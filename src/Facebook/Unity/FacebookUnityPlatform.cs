/*
 * Lists platforms a Facebook Unity build can run on; Unknown is zero, so it is the default value.
 */
namespace Facebook.Unity
{
    public enum FacebookUnityPlatform
    {
        Unknown = 0,
        Android = 1,
        IOS = 2,
        WebGL = 3,
        WebPlayer = 4,
    }
}
