// Stand-in for the Unity engine's built-in components and UI: what a person would see or hear
// from them is printed through Engine.Event.
namespace UnityEngine
{
    /// <summary>A blank placeholder sprite; only its name tells it apart.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>A circle of the given radius, scaled by the object's x scale.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class ParticleSystem : Component
    {
        public void Play() => Engine.Event("effect " + name + " at " + transform.position);
        public void Clear(bool withChildren = true) { }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) => Engine.Event("animator " + name + " " + trigger);
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            playing = true;
            paused = false;
            Engine.Event("sound " + name);
        }

        public void Stop() { playing = false; paused = false; }

        public void Pause() { paused = true; }
    }

    /// <summary>An orthographic camera looking along z; the screen is pixelWidth by pixelHeight.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public int pixelWidth = 1280, pixelHeight = 720;

        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float aspect = (float)pixelWidth / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2f * orthographicSize, c.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
