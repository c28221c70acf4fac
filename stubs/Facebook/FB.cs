// Stand-in for the Facebook SDK's FB class and the AccessToken and IFacebookCallbackHandler types the game's SDK copies refer to: Init calls its delegate, ActivateApp prints that it ran.
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static void Init(InitDelegate onInitComplete) { onInitComplete(); }

		public static void ActivateApp() { Debug.Log("FB.ActivateApp: app activation logged"); }
	}

	public class AccessToken { }

	public interface IFacebookCallbackHandler { }
}
