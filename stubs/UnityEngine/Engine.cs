// Stand-in for the Unity engine: the host's part (the Unity player's loop). Frames call the scripts'
// messages, run coroutines, move rigidbodies and nav agents, deliver contacts and load scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances a fixed 0.02 s and runs FixedUpdate once, while in Unity the frame
        /// time varies and FixedUpdate can run zero or several times per frame.
        /// </summary>
        internal const float FrameTime = 0.02f;
        public static string[] Scenes = new string[0];
        internal static Scene activeScene;
        internal static int? pendingScene;
        internal static double time;
        internal static KeyCode keyDown, pendingKey;
        static int frame;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToArray())
                g.DestroyTree();
            coroutines.Clear();
            doomed.Clear();
            contacts.Clear();
            SceneManager.ClearLoaded();
            time = frame = 0;
            Time.timeScale = 1;
            pendingScene = null;
            activeScene = default;
            keyDown = pendingKey = KeyCode.None;
        }

        public static void PressKey(KeyCode key) => pendingKey = key;

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            if (pendingScene is int index)
                LoadScene(index);
            frame++;
            time += FrameTime * Time.timeScale;
            keyDown = pendingKey;
            pendingKey = KeyCode.None;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.gameObject.activeInHierarchy || !b)
                {
                    b.onEnableSent = false;
                    continue;
                }
                // Awake and OnEnable wait for the next frame here, while Unity sends them from
                // AddComponent at once when the object is active.
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                if (b.enabled && !b.onEnableSent)
                {
                    b.onEnableSent = true;
                    b.Call("OnEnable");
                }
                b.onEnableSent &= b.enabled;
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => Runs(b) && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            if (Time.timeScale > 0)
            {
                Physics();
                Send("FixedUpdate");
            }
            Send("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (frame >= c.wakeFrame && time + 1e-6 >= c.wakeTime && !Step(c))
                    coroutines.Remove(c);
            }
            Send("LateUpdate");
            foreach (Object o in doomed)
                Object.DestroyImmediate(o);
            doomed.Clear();
        }

        static void LoadScene(int index)
        {
            pendingScene = null;
            if (index < 0 || index >= Scenes.Length)
            {
                Console.WriteLine("Scene " + index + " is not in the build");
                return;
            }
            foreach (GameObject g in GameObject.all.ToArray())
                g.DestroyTree();
            contacts.Clear();
            activeScene = new Scene { name = Scenes[index], buildIndex = index };
            SceneManager.RaiseLoaded(activeScene);
        }

        static MonoBehaviour[] Behaviours() => GameObject.all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                if (Runs(b))
                    b.Call(message);
        }

        static void Send(GameObject target, string message, object arg)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
                if (Runs(b))
                    b.Call(message, arg);
        }

        internal static Coroutine Start(Coroutine c)
        {
            if (Step(c))
                coroutines.Add(c);
            return c;
        }

        // Runs a coroutine to its next yield and sets when it goes on; false when it has ended.
        static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            c.wakeFrame = frame + 1;
            c.wakeTime = time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        internal static MethodInfo Message(Type type, string name, int parameters)
        {
            if (!messages.TryGetValue((type, name, parameters), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                messages[(type, name, parameters)] = method;
            }
            return method;
        }

        internal static void Report(Exception e) =>
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        static void Physics()
        {
            float dt = Time.deltaTime;
            GameObject[] active = GameObject.all.Where(g => g.activeInHierarchy).ToArray();
            foreach (Rigidbody body in active.SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
            {
                if (body.useGravity)
                    body.velocity += new Vector3(0, -9.81f, 0) * dt;
                body.transform.position += body.velocity * dt;
            }
            foreach (NavMeshAgent agent in active.SelectMany(g => g.components.OfType<NavMeshAgent>()).ToArray())
                agent.Move(dt);

            Collider[] colliders = active.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Root(a) == Root(b) || !Overlap(a, b))
                        continue;
                    if (contacts.Remove((a, b), out bool trigger) || contacts.Remove((b, a), out trigger))
                    {
                        now[(a, b)] = trigger;
                        continue;
                    }
                    // Trigger messages go out here without either collider needing a Rigidbody,
                    // which Unity requires.
                    now[(a, b)] = trigger = a.isTrigger || b.isTrigger;
                    if (trigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else if (a.GetComponentInParent<Rigidbody>() != null || b.GetComponentInParent<Rigidbody>() != null)
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            foreach (var ended in contacts.Where(c => c.Value))
            {
                Send(ended.Key.Item1.gameObject, "OnTriggerExit", ended.Key.Item2);
                Send(ended.Key.Item2.gameObject, "OnTriggerExit", ended.Key.Item1);
            }
            contacts = now;
        }

        static Transform Root(Collider c)
        {
            Transform t = c.transform;
            while (t.parent != null)
                t = t.parent;
            return t;
        }

        static bool Overlap(Collider a, Collider b)
        {
            // An axis-aligned box test from position and extents, ignoring rotation, scale and
            // collider centre, unlike Unity's shape tests.
            Vector3 d = a.transform.position - b.transform.position, e = a.Extents + b.Extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }
    }
}
