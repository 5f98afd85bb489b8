// Stand-in for the Unity player loop: messages, Start/Update/FixedUpdate, coroutines, Invoke,
// scene loading, and the calls a host makes in Unity's place (input, triggers, collisions).
// Fixed frame step and no wall clock, so runs repeat exactly. Own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Step advances the clock one fixed frame and then, in order, sends Start to behaviours
    /// not yet started, FixedUpdate, Update, resumes due coroutines, fires due Invoke calls, and
    /// finally loads any scene requested during the frame. Messages are found by method name
    /// through reflection and cached per type.
    /// </summary>
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        public static Action<int> SceneBuilder;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static int pendingScene = -1;
        internal static int activeScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal sealed class PendingInvoke
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly double due;
            internal PendingInvoke(MonoBehaviour owner, string method, double due) { this.owner = owner; this.method = method; this.due = due; }
        }

        public static IEnumerable<GameObject> AllObjects { get { return objects.ToArray(); } }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameStep); i > 0; i--) Step();
        }

        public static void Step()
        {
            Input.BeginFrame();
            Time.Advance(FrameStep);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame, since the fixed step equals the frame step;
            // Unity may run it zero or several times in one frame.
            if (Time.timeScale > 0) SendAll("FixedUpdate");
            SendAll("Update");
            foreach (Coroutine c in routines.ToArray()) if (!c.done && Due(c)) Advance(c);
            routines.RemoveAll(c => c.done);
            foreach (PendingInvoke i in invokes.Where(i => Time.timeDouble >= i.due - 1e-6).ToArray())
            {
                invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            Input.EndFrame();
            if (pendingScene >= 0) LoadPendingScene();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) go.DestroyTree();
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            pendingScene = -1;
            activeScene = 0;
            Time.ResetClock();
            Input.EndFrame();
            Random.Reseed();
            RenderSettings.fog = true;
            RenderSettings.ambientLight = Color.grey;
            PlayerPrefs.Reload();
        }

        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            if (ColliderOff(a) || ColliderOff(b)) return;
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            Deliver(a, message, b.GetComponent<Collider>());
            Deliver(b, message, a.GetComponent<Collider>());
        }

        public static void Collide(GameObject a, GameObject b, bool enter)
        {
            if (ColliderOff(a) || ColliderOff(b)) return;
            string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
            Deliver(a, message, new Collision(b));
            Deliver(b, message, new Collision(a));
        }

        public static void PressKey(KeyCode key) { Input.pendingKey = key; }

        public static void ReleaseMouse(Vector3 screenPoint)
        {
            Input.pendingMouseUp = true;
            Input.mousePosition = screenPoint;
        }

        public static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message);
        }

        static void Deliver(GameObject go, string message, object argument)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c) Send(c, message, argument);
        }

        // Unity sends no trigger or collision message through a disabled collider.
        static bool ColliderOff(GameObject go)
        {
            Collider c = go.GetComponent<Collider>();
            return c != null && !c.enabled;
        }

        static bool Runs(MonoBehaviour b) { return b && b.awake && b.enabled && b.gameObject.activeInHierarchy; }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Runs(b)) Send(b, message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static void Send(Component c, string message, object argument = null)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument });
                // Any message whose method returns IEnumerator runs as a coroutine, Update
                // included, while Unity allows this only for some messages such as Start and the
                // trigger and collision ones.
                if (result is IEnumerator routine && c is MonoBehaviour b) b.StartCoroutine(routine);
            }
            catch (Exception e) { LogException(e); }
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
        }

        internal static bool IsAwake(Behaviour b) { return !(b is MonoBehaviour m) || m.awake; }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour b && !b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            if (c is Behaviour behaviour && behaviour.enabled && c) Send(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c && go.activeInHierarchy) Awaken(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b) foreach (Coroutine r in routines.Where(r => r.owner == (object)b)) r.done = true;
                if (c is Behaviour behaviour && behaviour.enabled && IsAwake(behaviour)) Send(c, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        static bool Due(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return false;
            }
            if (c.waitFor != null) return c.waitFor.done;
            if (c.nextFrame > 0) return Time.frameCount >= c.nextFrame;
            return (c.realtime ? Time.unscaledTimeDouble : Time.timeDouble) >= c.wakeTime - 1e-6;
        }

        static void Advance(Coroutine c)
        {
            c.waitFor = null;
            c.nextFrame = 0;
            c.wakeTime = 0;
            c.realtime = false;
            while (!c.done && c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    case WaitForSeconds w: c.wakeTime = Time.timeDouble + w.seconds; break;
                    case WaitForSecondsRealtime w: c.realtime = true; c.wakeTime = Time.unscaledTimeDouble + w.seconds; break;
                    case Coroutine other: c.waitFor = other; break;
                    // Every other yielded value waits one frame, so a WaitForEndOfFrame, which
                    // Unity resumes within the same frame, is put off to the next one.
                    default: c.nextFrame = Time.frameCount + 1; break;
                }
                return;
            }
            c.done = true;
        }

        static void LoadPendingScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.persistent).ToArray()) go.DestroyTree();
            behaviours.RemoveAll(b => !b);
            activeScene = index;
            SceneBuilder?.Invoke(index);
        }
    }
}
