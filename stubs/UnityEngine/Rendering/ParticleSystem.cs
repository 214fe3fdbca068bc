// Stand-in for UnityEngine's ParticleSystem (not Unity's code): no particles, only whether it plays and lives.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		float duration = 1f;
		bool loop;
		bool emitting;
		float startedAt;
		float aliveUntil = float.NegativeInfinity;

		// Unity's main module: a handle whose setters write to the system.
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public float duration { get { return ps.duration; } set { ps.duration = value; } }
			public bool loop { get { return ps.loop; } set { ps.loop = value; } }
		}

		public MainModule main { get { return new MainModule(this); } }

		public bool isPlaying { get { return emitting && (loop || Time.time < startedAt + duration); } }

		// Emission lasts the duration (forever when looping); the last particles live one more duration.
		public void Play()
		{
			emitting = true;
			startedAt = Time.time;
			aliveUntil = loop ? float.PositiveInfinity : Time.time + 2f * duration;
		}

		public void Stop()
		{
			if (!emitting) return;
			emitting = false;
			aliveUntil = Mathf.Min(aliveUntil, Time.time + duration);
		}

		public void Clear() { if (!isPlaying) aliveUntil = Time.time; }

		public bool IsAlive() { return Time.time < aliveUntil; }
	}
}
