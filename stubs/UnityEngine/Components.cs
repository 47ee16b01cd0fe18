// Stand-in for the Unity engine (not Unity): UI, sound, particles, lines and the 2D physics components.
// Nothing is drawn and nothing sounds.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second in this stub, whereas a Unity AudioClip reports its real
        /// length; PlayClipAtPoint destroys its object after that second.
        /// </summary>
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>As in Unity, a "One shot audio" object holds the clip until its length has passed.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var g = new GameObject("One shot audio", typeof(AudioSource));
            g.transform.position = position;
            g.GetComponent<AudioSource>().clip = clip;
            Object.Destroy(g, clip ? clip.length : 0);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>Seconds simulated so far.</summary>
        public float time;
        /// <summary>
        /// Only counts time here; Unity's Simulate also advances the particles.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) => time = (restart ? 0 : time) + t;
    }

    public class LineRenderer : Component
    {
        public Material material;
        public int positionCount;
        public float startWidth, endWidth;
        public bool useWorldSpace;
        public int sortingOrder;
        Vector3[] positions = new Vector3[0];

        public void SetPosition(int index, Vector3 position)
        {
            if (positions.Length < positionCount) Array.Resize(ref positions, positionCount);
            positions[index] = position;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public bool simulated = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event System.Action calls;
        public void AddListener(System.Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
