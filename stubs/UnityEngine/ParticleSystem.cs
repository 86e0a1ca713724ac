// Stand-in of Unity's ParticleSystem (UnityEngine): play/stop/clear state timed in game time (alive while playing or a lifetime after); no particles.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;
		float aliveUntil = -1f;   // game time when the last emitted particle dies

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool enableEmission { get; set; } = true;
		const float Lifetime = 5f;   // Unity's default start lifetime
		public float time { get; set; }

		public bool isPlaying { get { return playing; } }

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.time = 0f;
				p.playing = true;
			}
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.playing && p.enableEmission) p.aliveUntil = Time.time + Lifetime;
				p.playing = false;
				p.time = 0f;
			}
		}
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.aliveUntil = -1f; }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				if (p.playing || p.aliveUntil > Time.time) return true;
			return false;
		}

		void Awake() { Play(false); }

		// called each frame by the engine loop as for a Behaviour: ends a non-looping emission after its duration
		void Update()
		{
			if (!playing) return;
			time += Time.deltaTime;
			if (enableEmission) aliveUntil = Time.time + Lifetime;
			if (!loop && time >= duration) { playing = false; time = 0f; }
		}
	}
}
