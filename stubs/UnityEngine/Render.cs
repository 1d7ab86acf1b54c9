// A stand-in for the Unity engine, not its own code: renderers, camera, sound and animation as
// plain state; nothing is drawn or heard.
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override void OnClone() => material = new Material { color = material.color };
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object { }

	// An orthographic view of size 5 at 16:9.
	public class Camera : Behaviour
	{
		public static Camera main => Engine.SceneObjects().Where(go => go.tag == "MainCamera")
			.Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);

		public Vector3 ViewportToWorldPoint(Vector3 position) =>
			new Vector3(transform.position.x + (position.x - 0.5f) * 10 * 16 / 9, transform.position.y + (position.y - 0.5f) * 10, position.z);
	}

	// A blank placeholder: only its length in seconds.
	public class AudioClip : Object
	{
		public float length;
	}

	// Plays nothing: a sound is "playing" for its clip's length.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		double playingUntil;

		public bool isPlaying => Engine.Now < playingUntil - 1e-6;

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && Engine.Now + clip.length > playingUntil) playingUntil = Engine.Now + clip.length;
		}

		public void Stop() => playingUntil = 0;

		internal override void OnAwake()
		{
			if (playOnAwake) PlayOneShot(clip);
		}
	}

	// Nothing is animated: the parameters it is given are not drawn.
	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value) { }
		public void SetTrigger(string name) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
