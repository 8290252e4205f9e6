// Stand-in for the Unity engine's assets, animation, camera, immediate GUI and physics, as the
// game's scripts call them. Art and sound are blank placeholders that carry only a name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class AnimationClip : Object { }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>Keeps its parameters; plays its clip's events while the object is active, from
    /// the start each time it is enabled.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        public List<AnimationEvent> events = new List<AnimationEvent>();
        private float clipTime;
        private int nextEvent;

        /// <summary>The float parameters, for the host to print.</summary>
        public IReadOnlyDictionary<string, float> Floats { get { return floats; } }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }

        private void OnEnable() { clipTime = 0; nextEvent = 0; }

        private void Update()
        {
            clipTime += Time.deltaTime;
            while (nextEvent < events.Count && events[nextEvent].time <= clipTime + 1e-4f)
                gameObject.SendMessage(events[nextEvent++].functionName);
        }

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }

    /// <summary>Records the clip playing.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public string playing;
        public bool Play(string animation) { playing = animation; return true; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
    }

    public static class RectTransformUtility
    {
        /// <summary>A plain top-down projection: the camera's ground point is the screen centre.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            Vector3 c = cam.transform.position;
            return new Vector2(worldPoint.x - c.x + Screen.width / 2f, worldPoint.z - c.z + Screen.height / 2f);
        }
    }

    /// <summary>Records what was drawn in the frame's OnGUI.</summary>
    public static class GUI
    {
        public static void Box(Rect position, string text) { Engine.drawn.Add("box " + text); }
        public static void Label(Rect position, string text) { Engine.drawn.Add("label " + text); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class Collision { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>Pushes the body away from the point, less with distance and nothing past the
        /// radius; the upwards modifier lowers the apparent centre, so the push also lifts.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            Vector3 centre = explosionPosition - Vector3.up * upwardsModifier;
            velocity = velocity + (transform.position - centre).normalized * (explosionForce * (1 - distance / explosionRadius) / mass);
        }
    }

    public static class Physics
    {
        /// <summary>The colliders of active objects within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Engine.components.OfType<Collider>().Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy
                && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}
