// Stand-in for UnityEngine's plain components: Camera, audio, colliders, Rigidbody, renderers, particles, textures.
// Nothing is rendered or heard: each keeps what the scripts set.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		/// <summary>The first active camera on an object named "Main Camera" (the player's MainCamera tag).</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllObjects())
					if (go.name == "Main Camera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>Orthographic projection onto a screen of Screen.width x Screen.height pixels.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float unit = Screen.height / (2f * orthographicSize);
			return new Vector3((p.x - c.x) * unit + Screen.width / 2f, (p.y - c.y) * unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public AudioClip lastPlayed { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { lastPlayed = c; }
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class Renderer : Component
	{
		public int sortingOrder;
		public string sortingLayerName;
	}
	public class ParticleRenderer : Renderer { }
	public class ParticleEmitter : Component { public bool emit; }

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		/// <summary>The renderer is not rebuilt: the screen reads back blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
		public byte[] EncodeToJPG()
		{
			using (var img = new Image<Rgb24>(width, height))
			using (var ms = new MemoryStream())
			{
				img.SaveAsJpeg(ms);
				return ms.ToArray();
			}
		}
	}
}
