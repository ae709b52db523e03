// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and scripts.
// It keeps Unity's bookkeeping (hierarchy, lookups, messages, destroyed objects that compare
// equal to null) and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = string.Empty;
        internal bool dead, dying;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object o)
        {
            if (o is GameObject || o is Component)
                Engine.doomed.Add(o);
            else if ((object)o != null)
                o.dead = true;
        }

        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject g) Engine.Kill(g);
            else if (o is Component c) Engine.Kill(c);
            else if ((object)o != null) o.dead = true;
        }

        public static Object Instantiate(Object original)
        {
            // Only game objects can be copied here and anything else throws NotSupportedException,
            // while Unity's Instantiate also copies a component with its game object, or an asset
            // such as a material.
            if (!(original is GameObject g))
                throw new NotSupportedException("Instantiate of " + original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(g, null, map);
            copy.name = g.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in Engine.Fields(c.GetType()))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object n))
                        f.SetValue(c, n);
            Engine.Wake(copy);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so FindObjectsOfType<GameObject>() gives an empty
            // array here, where Unity returns the active game objects.
            return Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool template;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            template = Engine.templates;
            components.Add(new Transform { gameObject = this });
            if (!template) Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !template && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (activeInHierarchy) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && !template)
            {
                Engine.scripts.Add(b);
                if (!Engine.building && activeInHierarchy) Engine.Awake(b);
            }
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                received |= Engine.Send(b, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Matches a whole name only, so a path such as Parent/Child finds nothing here, while
            // Unity's GameObject.Find accepts it.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() { return go.components.OfType<T>().ToArray(); }
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool on = true;

        /* a destroyed behaviour can't be switched */
        public bool enabled
        {
            get { return on; }
            set
            {
                if (dead) throw new MissingReferenceException("The " + GetType().Name + " of " + go.name + " has been destroyed");
                on = value;
            }
        }
        public bool isActiveAndEnabled { get { return enabled && go.activeInHierarchy && !dead; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine { }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped and AddComponent never adds it here, while in Unity adding a script
        /// with this attribute also adds the required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
