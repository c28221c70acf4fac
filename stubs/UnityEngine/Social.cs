// Stand-in for UnityEngine's Social and SocialPlatforms.ILocalUser: authentication answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();

		class LocalUser : ILocalUser
		{
			/// <summary>
			/// Unity instead asks its active social platform.
			/// </summary>
			public void Authenticate(Action<bool> callback) { callback(false); }
		}
	}
}
