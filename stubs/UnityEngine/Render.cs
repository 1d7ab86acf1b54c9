// A stand-in for the Unity engine: renderers, the camera, sound and animation as plain state, with
// nothing drawn or heard. Not the engine's own code.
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

        internal override void OnClone() { material = new Material { color = material.color }; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    // An orthographic view of size 5 at 16:9.
    public class Camera : Behaviour
    {
        const float Size = 5, Aspect = 16f / 9f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects(true))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2 * Size * Aspect, centre.y + (position.y - 0.5f) * 2 * Size, position.z);
        }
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

        public bool isPlaying { get { return Engine.Now < playingUntil - 1e-6; } }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && Engine.Now + clip.length > playingUntil) playingUntil = Engine.Now + clip.length;
        }

        public void Stop() { playingUntil = 0; }

        internal override void OnAwake()
        {
            if (playOnAwake) PlayOneShot(clip);
        }

        internal override void OnClone()
        {
            base.OnClone();
            playingUntil = 0;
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
