// Stand-ins for Unity's value types and the plain data-holding components and assets the game uses
// (Sprite, SpriteRenderer, TextMesh, Camera, AudioSource, AudioListener, Collider...), and TMPro.TextMeshPro.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator /(Vector3 v, float f) { return new Vector3(v.x / f, v.y / f, v.z / f); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	/// <summary>An asset with a name only: missing art and sound are blank placeholders.</summary>
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		/// <summary>A blank clip is over as soon as it plays.</summary>
		public bool isPlaying { get { return false; } }
		public void Play() { Host.SoundsPlayed.Add(clip == null ? string.Empty : clip.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}

namespace TMPro
{
	public class TextMeshPro : UnityEngine.Component
	{
		public string text = string.Empty;
		public UnityEngine.Color color = UnityEngine.Color.white;
	}
}
