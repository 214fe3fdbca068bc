// Stand-in for UnityEngine's AudioSource (not Unity's code): prints what would sound.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public float volume = 1f;
		public bool mute;
		bool playing;
		bool paused;
		// unscaled time at which a non-looping clip ends; audio ignores Time.timeScale
		float endsAt;

		public bool isPlaying { get { return playing && !paused && (loop || Time.unscaledTime < endsAt); } }

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			paused = false;
			endsAt = Time.unscaledTime + clip.length / Math.Abs(pitch);
			Print("play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Pause()
		{
			if (!isPlaying) return;
			paused = true;
			endsAt -= Time.unscaledTime;
			Print("pause " + clip.name);
		}

		public void Stop()
		{
			if (!playing) return;
			playing = paused = false;
			Print("stop " + clip.name);
		}

		// A one-shot sounds over whatever plays and does not change isPlaying.
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip == null) return;
			Print("play " + clip.name + " volume " + Num(volume * volumeScale) + (pitch != 1f ? " pitch " + Num(pitch) : ""));
		}

		static string Num(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

		void Print(string what) { Console.WriteLine("[audio] " + what + (mute ? " (muted)" : "")); }
	}
}
