// Stand-in for the Unity engine, written from what this project calls: the built-in components.
namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Color color;
	}

	/// <summary>
	/// A sound. Nothing here is played, so it holds no samples.
	/// </summary>
	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays no sound: it records that it was played, until its own object is set inactive, which
	/// stops it as in Unity.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; internal set; }

		/// <summary>
		/// Plays clip on a new object at position, so that no other object turning inactive stops it.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject oneShot = new GameObject("One shot audio");
			oneShot.transform.position = position;
			AudioSource source = oneShot.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.isPlaying = true;
		}
	}

	/// <summary>
	/// An orthographic camera looking down the z axis at a screen of pixelWidth by pixelHeight.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public int pixelWidth = 1920;
		public int pixelHeight = 1080;

		/// <summary>
		/// The camera of the first active object tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject found = Engine.objects.Find(camera => camera.tag == "MainCamera" && camera.activeInHierarchy);
				return found == null ? null : found.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// The world point under a screen point; position.z is the distance from the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 origin = transform.position;
			return new Vector3(origin.x + (position.x - pixelWidth / 2f) * orthographicSize * 2 / pixelHeight,
			                   origin.y + (position.y - pixelHeight / 2f) * orthographicSize * 2 / pixelHeight,
			                   origin.z + position.z);
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}
}
