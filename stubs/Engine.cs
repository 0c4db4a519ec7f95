// Stand-in for the Unity player loop, for the host (example/ and tests/): the build scenes, scene
// loading, the frame loop (Awake, OnEnable, Start, Update, OnDisable, Invoke, coroutines, tweens,
// Destroy), messages sent by the Android layer, input, and a reset of all state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float at;
            public int frame;
        }

        public static List<GameObject> objects = new List<GameObject>();
        public static List<string> log = new List<string>();
        public static float time;
        public static int frame, sceneIndex;
        internal static List<Timer> timers = new List<Timer>(), routines = new List<Timer>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<DG.Tweening.Tweener> tweens = new List<DG.Tweening.Tweener>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static List<string[]> messages = new List<string[]>();
        static int loading = -1;
        static bool building;

        internal static int sceneCount { get { return scenes.Count; } }
        internal static string sceneName { get { return scenes[sceneIndex].Key; } }

        /// <summary>Registers the next build scene: its name and the method that builds its objects.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Clears every object, scene, timer, message, saved pref and input; prefs stay in memory.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear(); log.Clear(); timers.Clear(); routines.Clear(); destroyQueue.Clear();
            tweens.Clear(); scenes.Clear(); messages.Clear();
            time = 0; frame = 0; sceneIndex = 0; loading = -1; building = false;
            PlayerPrefs.file = null;
            PlayerPrefs.Clear();
            Input.held = new bool[3]; Input.down = new bool[3]; Input.key = KeyCode.None; Input.mousePosition = Vector3.zero;
            Random.rng = new System.Random(1);
            com.game.common.UnityMainActivity.payAnswer = com.game.common.UnityMainActivity.Unpaid;
        }

        /// <summary>print and Debug.Log end here; the host shows them.</summary>
        public static void Log(string message) { log.Add(message); }

        /// <summary>Loads scene index now, as the engine does at start.</summary>
        public static void Load(int index)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(go);
            sceneIndex = index;
            int first = objects.Count;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).Where(o => o.transform.parent == null).ToList()) Refresh(go);
            Flush();
        }

        internal static void LoadScene(int index) { loading = index; }

        public static void Mouse(int button, bool held)
        {
            Input.down[button] = held && !Input.held[button];
            Input.held[button] = held;
        }

        public static void Key(KeyCode key) { Input.key = key; }

        /// <summary>A message from Android, delivered to the named active object on the next frame.</summary>
        public static void SendLater(string objectName, string method, string argument)
        {
            messages.Add(new[] { objectName, method, argument });
        }

        /// <summary>Calls method on every behaviour of go that has it, as SendMessage does; false when none has it.</summary>
        public static bool Send(GameObject go, string method, object argument = null)
        {
            bool found = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) found |= Call(b, method, argument);
            return found;
        }

        public static void Run(float seconds, float step = 0.02f)
        {
            for (float t = 0; t < seconds - step / 2; t += step) Frame(step);
        }

        public static void Frame(float dt)
        {
            frame++;
            time += dt;
            Time.unscaledDeltaTime = dt;
            List<string[]> sent = messages.ToList();
            messages.Clear();
            foreach (string[] m in sent)
            {
                GameObject go = GameObject.Find(m[0]);
                if (go) Send(go, m[1], m[2]);
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                if (b.on && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.on && b.started && !b.destroyed) Call(b, "Update");
            foreach (DG.Tweening.Tweener tw in tweens.ToList())
                if (!tw.Step(dt)) tweens.Remove(tw);
            foreach (Timer t in timers.Where(t => t.at <= time + 1e-4f).ToList())
            {
                timers.Remove(t);
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }
            foreach (Timer r in routines.Where(r => r.frame < frame && r.at <= time + 1e-4f).ToList())
            {
                routines.Remove(r);
                if (r.owner.on && !r.owner.destroyed) Resume(r);
            }
            Input.down = new bool[3];
            Input.key = KeyCode.None;
            Flush();
            if (loading >= 0)
            {
                int index = loading;
                loading = -1;
                Load(index);
            }
        }

        static void Flush()
        {
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        internal static void Resume(Timer r)
        {
            try
            {
                if (!r.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Log("Exception: " + e);
                return;
            }
            // Only a WaitForSeconds delays the coroutine here; any other yielded value, a nested
            // IEnumerator included, resumes it on the next frame. Unity instead runs a yielded
            // IEnumerator as a nested coroutine and waits for it to finish.
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            r.at = time + (wait == null ? 0 : wait.seconds);
            r.frame = frame;
            routines.Add(r);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static IEnumerable<Transform> Tree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToList())
                foreach (Transform d in Tree(c)) yield return d;
        }

        /// <summary>Awake and OnEnable for behaviours under go that became active, OnDisable for those that stopped.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building || !objects.Contains(go)) return;
            foreach (MonoBehaviour b in Tree(go.transform).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList())
            {
                bool active = !b.destroyed && b.gameObject.activeInHierarchy;
                if (active && !b.on)
                {
                    b.on = true;
                    if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    if (b.on) Call(b, "OnEnable");
                }
                else if (!active && b.on)
                {
                    b.on = false;
                    Call(b, "OnDisable");
                }
            }
        }

        /// <summary>
        /// Destroying calls OnDisable, through Refresh for a GameObject, but no OnDestroy, unlike
        /// Unity, which also calls OnDestroy on each destroyed behaviour.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.self = false;
                Refresh(go);
                foreach (Transform t in Tree(go.transform).ToList())
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                    objects.Remove(t.gameObject);
                }
                return;
            }
            Component c = (Component)o;
            c.gameObject.components.Remove(c);
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.on) { mb.on = false; Call(mb, "OnDisable"); }
        }

        /// <summary>Copies original with its children and components, not yet awake.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name, original.transform.GetType());
            RectTransform rect = go.transform as RectTransform;
            if (rect != null) rect.rect = ((RectTransform)original.transform).rect;
            go.tag = original.tag;
            go.self = original.self;
            go.transform.position = original.transform.position;
            go.transform.rotation = original.transform.rotation;
            go.transform.localScale = original.transform.localScale;
            go.transform.parent = parent;
            foreach (Component c in original.components.Skip(1))
            {
                Component copy = (Component)c.CloneMembers();
                copy.gameObject = go;
                MonoBehaviour mb = copy as MonoBehaviour;
                if (mb != null) mb.awoken = mb.started = mb.on = false;
                go.components.Add(copy);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, go.transform);
            return go;
        }

        /// <summary>Takes go out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in Tree(go.transform)) objects.Remove(t.gameObject);
            return go;
        }

        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Calls the named method of b, any access level; an exception is logged and the frame goes on.</summary>
        public static bool Call(MonoBehaviour b, string method, object argument = null)
        {
            string key = b.GetType().FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                Type p = m.GetParameters().Length == 0 ? null : m.GetParameters()[0].ParameterType;
                if (p != null && argument != null && !p.IsInstanceOfType(argument)) argument = Convert.ChangeType(argument, p);
                m.Invoke(b, p == null ? null : new[] { argument });
            }
            catch (Exception e)
            {
                Log("Exception: " + (e.InnerException ?? e));
            }
            return true;
        }
    }
}
