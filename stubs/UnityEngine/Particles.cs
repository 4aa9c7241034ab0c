// Stand-in for the Unity engine (UnityEngine): the legacy particle emitter. Nothing is shown; it
// keeps its settings.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission = 50f;
		public float maxEmission = 50f;

		public void Emit(int count) {}
	}
}
