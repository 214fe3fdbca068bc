// Stand-in for UnityEngine's ParticleSystem (not Unity's code): no particles, only whether it plays and lives.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		const float duration = 1f;	// seconds
		bool emitting;
		float startedAt;
		float aliveUntil = float.NegativeInfinity;

		public bool isPlaying { get { return emitting && Time.time < startedAt + duration; } }

		// Emission lasts the duration; the last particles live one more duration.
		public void Play()
		{
			emitting = true;
			startedAt = Time.time;
			aliveUntil = Time.time + 2f * duration;
		}

		public void Stop()
		{
			if (!emitting) return;
			emitting = false;
			aliveUntil = Mathf.Min(aliveUntil, Time.time + duration);
		}

		public bool IsAlive() { return Time.time < aliveUntil; }
	}
}
