// Stand-in for Unity's cameras, renderers, text, lights, particles and audio: blank placeholders
// that keep what the scripts set (nothing is drawn or heard) and remember what plays.
namespace UnityEngine
{
	// Orthographic, looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Camera rotation and near plane are ignored, unlike Unity: the ray starts at the camera's
		/// depth and points along world +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position;
			origin.x += (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			origin.y += (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
			return new Ray(origin, new Vector3(0f, 0f, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return new Vector3((offset.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
				(offset.y / (2f * orthographicSize) + 0.5f) * Screen.height, offset.z);
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f);

		internal Material() { }
		public Material(Material source) { color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A plain field, where Unity's renderer.material makes the renderer its own copy on first
		/// access.
		/// </summary>
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public float range = 10f;
	}

	public class ParticleSystem : Component
	{
		public bool isPaused { get; private set; }
		// Systems play from the start, and nothing here stops them.
		public bool isPlaying { get { return !isPaused; } }

		public void Play() { isPaused = false; }
		public void Pause() { isPaused = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Host.Played.Add(clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) { Host.Played.Add(clip.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
