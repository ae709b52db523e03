// Stand-in for the Unity engine (UnityEngine): what Unity's player does around the scripts. The
// start (example/) registers the scenes and assets, launches a scene and runs the frames; here the
// scripts get their messages (Awake, Start, FixedUpdate, Update, LateUpdate, OnDestroy), their
// coroutines run, destroyed objects go and scenes load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic;
        const double FixedStep = 0.02;

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double at;
        }

        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool building, templates;
        internal static int pendingScene = -1;
        internal static Scene active;
        static double time, fixedTime;

        /* the program whose product name and version Application gives */
        public static Assembly Program { get; set; }

        /* where PlayerPrefs are kept */
        public static string PrefsFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "WhisperingEons", "prefs.txt");

        public static bool HasQuit { get; internal set; }

        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => g.transform.parent == null).ToArray(); } }

        public static void AddScene(int index, string name, Action build) { scenes[index] = (name, build); }

        /* objects made by build are inactive templates, found by Resources under their name */
        public static void AddPrefabs(Action build)
        {
            templates = true;
            try { build(); }
            finally { templates = false; }
        }

        public static void AddAsset(string name, Object asset)
        {
            asset.name = name;
            Resources.assets.Add(asset);
        }

        public static void PressKey(KeyCode key) { Input.keys[key] = Time.frameCount + 1; }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        /* a launch of the program: prefs read again, the scene of that index loaded */
        public static void Launch(int index)
        {
            HasQuit = false;
            Input.axes.Clear();
            Input.keys.Clear();
            PlayerPrefs.Load();
            LoadScene(index);
        }

        public static void Frame(float seconds)
        {
            Time.frameCount++;
            time += seconds;
            Time.time = (float)time;
            Time.deltaTime = seconds;
            foreach (var b in Running(false))
            {
                b.started = true;
                Call(b, "Start");
            }
            // Unlike Unity, there is no cap on fixed-step catch-up: a 1 s frame runs 50
            // FixedUpdates. Also, Time.deltaTime and Time.time keep the frame's values inside
            // FixedUpdate, where Unity gives fixedDeltaTime and fixedTime.
            while (fixedTime + FixedStep <= time + 1e-9)
            {
                fixedTime += FixedStep;
                Each("FixedUpdate");
            }
            Each("Update");
            foreach (var r in routines.ToArray())
            {
                if (!r.owner.gameObject.activeInHierarchy || r.owner.dead)
                    routines.Remove(r);
                else if (Time.frameCount >= r.frame && time >= r.at - 1e-6 && !Step(r))
                    routines.Remove(r);
            }
            Each("LateUpdate");
            var gone = doomed.ToArray();
            doomed.Clear();
            foreach (var o in gone) Object.DestroyImmediate(o);
            if (pendingScene >= 0) LoadScene(pendingScene);
        }

        static void LoadScene(int index)
        {
            pendingScene = -1;
            foreach (var g in Roots) Kill(g);
            routines.Clear();
            var scene = scenes[index];
            active = new Scene { name = scene.name, buildIndex = index };
            building = true;
            try { scene.build(); }
            finally { building = false; }
            foreach (var g in Roots) Wake(g);
        }

        static IEnumerable<MonoBehaviour> Running(bool started)
        {
            return scripts.Where(b => b.awoken && b.started == started && b.enabled && !b.dead && b.gameObject.activeInHierarchy).ToArray();
        }

        static void Each(string message)
        {
            foreach (var b in Running(true))
                if (b.enabled && !b.dead && b.gameObject.activeInHierarchy)
                    Call(b, message);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        /* Awake for the scripts of an object that is active, and of its active children */
        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                if (!b.dead) Awake(b);
            for (int i = 0; i < g.transform.childCount; i++)
                Wake(g.transform.GetChild(i).gameObject);
        }

        /* the message on the script's own class first, then up its base classes */
        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(Declared | BindingFlags.Instance).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return messages[(type, name)] = m;
        }

        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Message(b.GetType(), name);
            if (m != null) Invoke(m, b, null, name);
        }

        static void Invoke(MethodInfo m, MonoBehaviour b, object[] args, string name)
        {
            try { m.Invoke(m.IsStatic ? null : b, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name);
            }
        }

        /* SendMessage: a method of that name that takes the value, or no argument */
        internal static bool Send(MonoBehaviour b, string name, object value)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var found = t.GetMethods(Declared | BindingFlags.Instance | BindingFlags.Static).Where(x => x.Name == name).ToArray();
                foreach (var m in found)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && value != null && Convert(value, ps[0].ParameterType, out object arg))
                    {
                        Invoke(m, b, new[] { arg }, name);
                        return true;
                    }
                }
                var plain = found.FirstOrDefault(x => x.GetParameters().Length == 0);
                if (plain != null)
                {
                    Invoke(plain, b, null, name);
                    return true;
                }
            }
            return false;
        }

        static bool Convert(object value, Type type, out object arg)
        {
            arg = value;
            if (type.IsInstanceOfType(value)) return true;
            if (!(value is IConvertible) || !(type.IsPrimitive || type == typeof(string))) return false;
            try { arg = System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture); }
            catch (FormatException) { return false; }
            return true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        /* runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time */
        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + r.owner.GetType().Name);
                return false;
            }
            r.frame = Time.frameCount + 1;
            // Any yield other than WaitForSeconds resumes on the next frame. This includes a
            // Coroutine from StartCoroutine, which Unity would wait on until it finishes, and
            // WaitForEndOfFrame, which Unity resumes in the same frame.
            r.at = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            return true;
        }

        internal static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag };
            copy.SetActive(g.activeSelf);
            Transform from = g.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (parent != null) to.Attach(parent);
            map[g] = copy;
            map[from] = to;
            foreach (var c in g.components.Skip(1))
            {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
                if (k is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                    scripts.Add(b);
                }
            }
            for (int i = 0; i < from.childCount; i++)
                Clone(from.GetChild(i).gameObject, to, map);
            return copy;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Declared | BindingFlags.Instance))
                    yield return f;
        }

        internal static void Kill(GameObject g)
        {
            if (g.dead || g.dying) return;
            var all = new List<GameObject>();
            Collect(g, all);
            foreach (var o in all)
                foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
                    if (b.awoken && !b.dead) Call(b, "OnDestroy");
            g.transform.Detach();
            foreach (var o in all)
            {
                o.dead = true;
                foreach (var c in o.components) c.dead = true;
                objects.Remove(o);
                scripts.RemoveAll(b => b.go == o);
            }
        }

        static void Collect(GameObject g, List<GameObject> all)
        {
            g.dying = true;
            all.Add(g);
            for (int i = 0; i < g.transform.childCount; i++)
                Collect(g.transform.GetChild(i).gameObject, all);
        }

        internal static void Kill(Component c)
        {
            if (c.dead || c is Transform) return;
            if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            c.dead = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour s) scripts.Remove(s);
        }
    }
}
