// Stand-in of Unity's AudioSource and AudioClip (UnityEngine): a source plays its clip for the clip's length in game time (looping: until stopped); silent.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip() { length = 1f; }

		// a clip without sample data (all the stand-in's clips) lasts 1 s
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		bool paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float time { get; set; }
		public bool isPlaying { get { return playing && !paused; } }

		public void Play() { if (clip == null) return; playing = true; paused = false; time = 0f; }
		public void Stop() { playing = false; paused = false; time = 0f; }
		public void Pause() { if (playing) paused = true; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		void Awake() { if (clip != null) Play(); }

		// called each frame by the engine loop as for any Behaviour
		void Update()
		{
			if (!playing || paused || clip == null) return;
			time += Time.deltaTime * Mathf.Abs(pitch);
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time = Mathf.Repeat(time, clip.length);
			else Stop();
		}
	}
}
