// A plain stand-in for the Unity engine, not Unity: sound, animation, rendering and physics parts, with no output of their own.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float end;
		/// Playing from Play until the clip's length has passed.
		public bool isPlaying => Time.time < end;
		public void Play() { end = clip ? Time.time + clip.length : 0; }
	}

	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
	}

	public class Animator : Behaviour
	{
		/// Set by the host, where Unity's controller asset would give them.
		public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
		Dictionary<string, object> values = new Dictionary<string, object>();

		public void Play(string stateName) { }
		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetTrigger(string name) { values[name] = true; }
		public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
		public int GetInteger(string name) => values.TryGetValue(name, out object v) ? (int)v : 0;
		public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public record struct Bounds(Vector3 center);

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Bounds bounds => new Bounds(transform.position + center);
	}

	public class Collider2D : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}
}
