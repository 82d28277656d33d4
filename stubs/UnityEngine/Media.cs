// Stand-in for the Unity engine's device and renderer parts: plain objects that record what the
// scripts ask of them (sound played, particles emitted, animator triggers, image passes), and
// Animation, which plays named clips in time and sends their events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// What was heard: a muted source plays silently and records nothing.
		internal readonly List<string> played = new List<string>();
		public bool mute;
		public AudioClip clip;

		public void Play() { Heard(clip); }

		public void Pause() { }

		public void PlayOneShot(AudioClip clip, float volume = 1) { Heard(clip); }

		void Heard(AudioClip c)
		{
			if (mute || c == null) return;
			played.Add(c.name);
			Debug.Log("Sound " + name + ": " + c.name);
		}
	}

	public class Sprite : Object
	{
		public Rect rect;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class RenderTexture : Object
	{
		internal Material filteredBy;
	}

	public static class Graphics
	{
		internal static RenderTexture screen = new RenderTexture();

		// The image in src, drawn through mat into dest (the screen where dest is null).
		public static void Blit(RenderTexture src, RenderTexture dest, Material mat)
		{
			(dest ?? screen).filteredBy = mat;
		}
	}

	public class Camera : Behaviour
	{
		// The camera maps screen to world 1:1.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class ParticleSystem : Component
	{
		internal int emitted;

		public void Emit(int count) { emitted += count; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		internal readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }

		// The stand-in has no motion of its own: it is always back in its wait state.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { nameHash = StringToHash("Body Layer.Body0_Wait") };
		}

		public static int StringToHash(string name)
		{
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}
	}

	public class Animation : Behaviour
	{
		internal sealed class Clip
		{
			internal string name;
			internal float length;
			internal (float time, string method)[] events;
		}

		internal readonly List<Clip> clips = new List<Clip>();
		internal bool playAutomatically = true;
		Clip current;
		float time;

		public bool isPlaying { get { return current != null; } }

		public bool Play(string name)
		{
			current = clips.FirstOrDefault(c => c.name == name);
			time = 0;
			return current != null;
		}

		internal override void OnEngineEnable()
		{
			if (playAutomatically && clips.Count > 0) Play(clips[0].name);
		}

		internal override void OnEngineDisable() { current = null; }

		internal void Advance(float dt)
		{
			if (current == null || !live) return;
			var clip = current;
			float from = time;
			time += dt;
			foreach (var e in clip.events.Where(e => e.time >= from && e.time < time))
			{
				if (current == clip) gameObject.SendMessage(e.method);
			}
			if (current == clip && time >= clip.length) current = null;
		}
	}
}
