// Stand-in of Unity's Animation, AnimationState, AnimationClip, AnimationEvent, WrapMode, QueueMode (UnityEngine): clip clocks in game time, fades, queues, clip events; poses only the bones the host gives a clip a motion for (EngineHost.ClipPoses).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum QueueMode { CompleteOthers = 0 }

	public sealed class AnimationEvent
	{
		public string functionName = "";
		public int intParameter;
		public float time;
		public AnimationState animationState { get; internal set; }
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public AnimationClip() { length = 1f; }

		// a clip without curve data (all the stand-in's clips) lasts 1 s
		public float length { get; internal set; }
		public WrapMode wrapMode { get; set; }
		// The clip keeps a copy, as Unity's does: the caller may reuse its event for the next one.
		public void AddEvent(AnimationEvent evt)
		{
			events.Add(new AnimationEvent { functionName = evt.functionName, intParameter = evt.intParameter, time = evt.time });
			events.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	[Serializable]
	public class AnimationState
	{
		internal Animation owner;
		internal float targetWeight;
		internal float fadeSpeed;      // weight change per second while fading; 0 = none
		internal bool stopWhenFaded;

		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		internal float weight;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
		public float normalizedSpeed
		{
			get { return length > 0f ? speed / length : 0f; }
			set { speed = value * length; }
		}

		internal WrapMode EffectiveWrap
		{
			get
			{
				if (wrapMode != WrapMode.Default) return wrapMode;
				if (owner != null && owner.wrapMode != WrapMode.Default) return owner.wrapMode;
				return WrapMode.Once;
			}
		}
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		[NonSerialized] readonly List<KeyValuePair<AnimationState, float>> queue = new List<KeyValuePair<AnimationState, float>>();
		AnimationClip defaultClip;
		WrapMode mode;

		public AnimationClip clip { get { return defaultClip; } set { defaultClip = value; } }

		// Unity applies an Animation's wrap mode to the states it holds
		public WrapMode wrapMode
		{
			get { return mode; }
			set { mode = value; foreach (AnimationState s in states) s.wrapMode = value; }
		}

		// The stand-in's models carry no clips of their own: a name never added is met with a blank clip, as the model had it,
		// one clip of that name for every Animation (the copies of a model share its clips) until the next scene load.
		public AnimationState this[string name] { get { return State(name); } }
		static readonly Dictionary<string, AnimationClip> modelClips = new Dictionary<string, AnimationClip>();
		internal static void Unload() { modelClips.Clear(); }

		internal AnimationState Find(string name)
		{
			foreach (AnimationState s in states) if (s.name == name) return s;
			return null;
		}

		AnimationState State(string name)
		{
			if (name == null) return null;
			AnimationState s = Find(name);
			if (s == null)
			{
				AnimationClip c = defaultClip != null && defaultClip.name == name ? defaultClip : null;
				if (c == null && !modelClips.TryGetValue(name, out c)) modelClips[name] = c = new AnimationClip { name = name };
				s = Add(c, name);
			}
			return s;
		}

		AnimationState Add(AnimationClip c, string name)
		{
			AnimationState s = new AnimationState { owner = this, name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : mode };
			states.Add(s);
			return s;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) { Debug.LogError("AddClip: clip is null"); return; }
			AnimationState old = Find(newName);
			if (old != null) states.Remove(old);
			Add(clip, newName);
		}
		public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }

		public bool isPlaying { get { foreach (AnimationState s in states) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = name != null ? Find(name) : null; return s != null && s.enabled; }

		public bool Play() { return defaultClip != null && Play(defaultClip.name); }
		public bool Play(string animation)
		{
			AnimationState s = State(animation);
			if (s == null) return false;
			foreach (AnimationState o in states)
				if (o != s && o.layer == s.layer) StopState(o);
			Begin(s);
			s.weight = 1f; s.fadeSpeed = 0f; s.targetWeight = 1f;
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState s = State(animation);
			if (s == null) return;
			foreach (AnimationState o in states)
				if (o != s && o.enabled && o.layer == s.layer) FadeTo(o, 0f, fadeLength, true);
			Begin(s);
			FadeTo(s, 1f, fadeLength, false);
		}

		public AnimationState PlayQueued(string animation) { return Queue(animation, 0f); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return Queue(animation, fadeLength); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return Queue(animation, fadeLength); }

		AnimationState Queue(string animation, float fade)
		{
			AnimationState s = State(animation);
			if (s == null) return null;
			if (!isPlaying) StartQueued(s, fade);
			else queue.Add(new KeyValuePair<AnimationState, float>(s, fade));
			return s;
		}

		void StartQueued(AnimationState s, float fade)
		{
			if (fade > 0f) CrossFade(s.name, fade);
			else Play(s.name);
			s.time = 0f;
		}

		public void Stop() { queue.Clear(); foreach (AnimationState s in states) StopState(s); }
		public void Stop(string name) { AnimationState s = Find(name); if (s != null) StopState(s); }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }

		static void Begin(AnimationState s)
		{
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			s.stopWhenFaded = false;
		}

		static void StopState(AnimationState s)
		{
			bool playing = s.enabled;
			s.enabled = false;
			s.time = 0f;
			s.weight = 0f;
			s.fadeSpeed = 0f;
			s.stopWhenFaded = false;
			if (playing) Pose(s);
		}

		// the host's motion of the clip, if it has one: at the state's time while it plays, at rest once stopped
		static void Pose(AnimationState s)
		{
			Action<GameObject, float> pose;
			if (s.owner != null && EngineHost.ClipPoses.TryGetValue(s.clip.name, out pose))
				pose(s.owner.gameObject, s.enabled ? s.normalizedTime : 0f);
		}

		static void FadeTo(AnimationState s, float target, float length, bool stop)
		{
			s.targetWeight = target;
			s.stopWhenFaded = stop;
			// a state already at the target weight has no fade to run: a fade-out ends it now, as Unity's does
			if (length <= 0f || s.weight == target) { s.weight = target; s.fadeSpeed = 0f; if (stop) StopState(s); }
			else s.fadeSpeed = Mathf.Abs(target - s.weight) / length;
		}

		void Start() { if (defaultClip != null && !isPlaying) Play(); }

		// called each frame by the engine loop as for any Behaviour
		void Update()
		{
			float dt = Time.deltaTime;
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				if (s.fadeSpeed > 0f)
				{
					s.weight = Mathf.MoveTowards(s.weight, s.targetWeight, s.fadeSpeed * dt);
					if (s.weight == s.targetWeight)
					{
						s.fadeSpeed = 0f;
						if (s.stopWhenFaded) { StopState(s); continue; }
					}
				}
				float before = s.time;
				s.time += dt * s.speed;
				FireEvents(s, before, s.time);
				if (s.EffectiveWrap == WrapMode.Once && s.speed >= 0f && s.time >= s.length) StopState(s);
				if (this == null) return;
				if (s.enabled) Pose(s);
			}
			if (queue.Count > 0 && !isPlaying)
			{
				KeyValuePair<AnimationState, float> next = queue[0];
				queue.RemoveAt(0);
				StartQueued(next.Key, next.Value);
			}
		}

		// fires the clip events whose times the clock passed this frame (clip time wraps for Loop/PingPong)
		void FireEvents(AnimationState s, float from, float to)
		{
			AnimationClip c = s.clip;
			if (c == null || c.events.Count == 0 || to <= from) return;
			float len = c.length;
			WrapMode w = s.EffectiveWrap;
			bool repeat = (w == WrapMode.Loop || w == WrapMode.PingPong) && len > 0f;
			foreach (AnimationEvent e in c.events.ToArray())
			{
				bool hit;
				if (repeat)
				{
					float next = e.time + (Mathf.Floor((from - e.time) / len) + 1f) * len;
					hit = next <= to || (from == 0f && e.time == 0f);
				}
				else hit = (e.time > from || (from == 0f && e.time == 0f)) && e.time <= to && e.time <= len;
				if (!hit) continue;
				e.animationState = s;
				if (gameObject != null) gameObject.SendMessage(e.functionName, e);
			}
		}
	}
}
