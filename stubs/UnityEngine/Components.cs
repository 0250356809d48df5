// Stand-in for the Unity engine (host, not on these machines): camera, audio, animation, particles and
// 2D hits. No renderer and no physics solver: bodies move by their velocity, hits are box tests.
using System.Linq;

namespace UnityEngine
{
    /// <summary>Screen and world coincide.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled Camera in scene order is taken, with no tag check, unlike Unity, which
        /// returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.Scene().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>A clip that does not loop stops after its length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool loop;
        bool playing;
        float startedAt;
        public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            Debug.Log("sound " + clip.name);
        }

        public void Stop() => playing = false;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Collider2D : Behaviour { }

    /// <summary>A size of zero takes the size of the object's RectTransform.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        internal bool Holds(Vector2 point)
        {
            Vector2 box = size == Vector2.zero && transform is RectTransform r ? r.sizeDelta : size;
            Vector2 d = point - (Vector2)transform.position;
            return System.Math.Abs(d.x) <= box.x / 2 && System.Math.Abs(d.y) <= box.y / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public void AddForce(Vector2 force) => velocity += force / mass * Time.deltaTime;
        void FixedUpdate() => transform.position += (Vector3)(velocity * Time.deltaTime);
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        /// <summary>
        /// Torque goes straight into the angular velocity with no inertia, unlike Unity, which
        /// divides it by the body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque) => angularVelocity += torque * Time.deltaTime;
        void FixedUpdate() => transform.eulerAngles += angularVelocity * (Time.deltaTime * Mathf.Rad2Deg);
    }

    public class Collision2D
    {
        public Vector2 relativeVelocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        /// <summary>The topmost enabled box holding the origin, whatever the direction.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Host.Scene().SelectMany(g => g.components.OfType<BoxCollider2D>()).LastOrDefault(c => c.enabled && c.Holds(origin))
        };
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Only the rect's position is subtracted, and the result is always true. Unity also
            // undoes the rect's rotation and scale and the camera's projection, and returns false
            // when the point cannot reach the rect's plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
