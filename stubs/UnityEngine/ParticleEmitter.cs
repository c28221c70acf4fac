// Stand-in for UnityEngine's legacy ParticleEmitter: keeps the emit flag, shows nothing.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
