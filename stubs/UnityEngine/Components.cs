// Stand-in for Unity's built-in components and assets: colliders and raycasts, Rigidbody,
// renderers, lights, audio, Animator, Animation, cameras, sprites and materials. They render
// and simulate nothing; they keep the state the scripts set and read. Own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only the BoxCollider-based Raycast and the Camera ray do any geometry; Rigidbody, Animator
    /// and AudioSource just record what is set. Raycast walks the Engine object list.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider of an active object on a layer in the mask
        /// that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    float d = Enter(ray, box);
                    if (d >= 0 && d <= maxDistance && d < hit.distance)
                        hit = new RaycastHit { collider = box, distance = d };
                }
            }
            return hit.collider != null;
        }

        /// <summary>
        /// Treats the box as axis-aligned, ignoring rotation and adding the center unscaled, and
        /// returns 0 when the ray starts inside the box; Unity's Raycast misses colliders that
        /// contain the origin.
        /// </summary>
        static float Enter(Ray ray, BoxCollider box)
        {
            Vector3 scale = Vector3.one;
            for (Transform t = box.transform; t != null; t = t.parent)
                scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, scale.z * t.localScale.z);
            Vector3 c = box.transform.position + box.center;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - box.size.x * scale.x / 2, c.y - box.size.y * scale.y / 2, c.z - box.size.z * scale.z / 2 };
            float[] hi = { c.x + box.size.x * scale.x / 2, c.y + box.size.y * scale.y / 2, c.z + box.size.z * scale.z / 2 };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float drag, angularDrag = 0.05f, mass = 1f;
        public Vector3 velocity;

        /// <summary>
        /// Adds the force straight to velocity whatever the mode, mass or time step, and
        /// AddRelativeForce skips the turn into local axes, unlike Unity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += force; }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += force; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string property, Color value) { colors[property] = value; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        double startedAt = -1;

        public bool isPlaying
        {
            get { return startedAt >= 0 && (loop || clip == null || Time.timeDouble - startedAt < clip.length); }
        }

        public void Play() { startedAt = Time.timeDouble; }
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class AudioListener : Behaviour { }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "Entry";
        public bool applyRootMotion = true;

        public void Play(string stateName, int layer = -1) { state = stateName; }
        /// <summary>
        /// Switches state at once with no blend.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        /// <summary>
        /// A trigger stays true here until set again; Unity clears it once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;

        public void AddClip(AnimationClip newClip, string newName)
        {
            newClip.name = newName;
            states.Add(new AnimationState { name = newName, clip = newClip });
            if (clip == null) clip = newClip;
        }

        public bool Play() { return clip != null; }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>Orthographic: starts at the camera moved by the point's offset from the
        /// screen centre (scaled to world units) and points along +z.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 origin = transform.position + new Vector3((pos.x - Screen.width / 2f) * unit, (pos.y - Screen.height / 2f) * unit, 0);
            return new Ray(origin, Vector3.forward);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
    }
}
