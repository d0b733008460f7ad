// Stand-in for Unity's physics, animation, audio and rendering components: plain data, no simulation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	// What OnCollisionEnter receives; the host makes one for the other object with the contact's normal.
	public class Collision
	{
		public Collision(GameObject other, Vector3 normal)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { normal = normal } };
		}
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint[] contacts { get; private set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		// A force over one physics step (a 60th of a second) changes the velocity by force * step (mass 1).
		public void AddForce(Vector3 force) { velocity += force * (1f / 60f); }
	}

	// Keeps its parameters; fires no events (the host sends animation events).
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> _params = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { _params[name] = value; }
		public void SetFloat(string name, float value) { _params[name] = value; }
		public bool GetBool(string name) { return _params.TryGetValue(name, out object v) && v is bool b && b; }
		public float GetFloat(string name) { return _params.TryGetValue(name, out object v) && v is float f ? f : 0f; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// isPlaying holds for the clip's length (unscaled time) after Play, or until Stop when looping.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float _start;
		bool _playing;
		public bool isPlaying { get { return _playing && clip != null && (loop || Time.unscaledTime < _start + clip.length); } }
		public void Play() { _playing = true; _start = Time.unscaledTime; }
		public void Stop() { _playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public enum TextureFormat { ARGB32 = 5, DXT1 = 10 }

	public class Texture2D : Object
	{
		internal byte[] _data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public int width { get; private set; }
		public int height { get; private set; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture };
		}
	}

	public class Material : Object
	{
		public Texture2D mainTexture;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
