// Stands in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and RequireComponent, with the lifecycle messages the engine sends by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Gives only the name, whereas Unity's ToString also appends the type name in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null) Player.destroys.Add((obj, Player.time + t));
        }

        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>
        /// Clones the original's GameObject with its children; public fields are copied, the rest
        /// starts as a new component would.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var clone = source.Clone(null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(source.activeSelf);
            return original is GameObject ? clone as T : clone.components[source.components.IndexOf(original as Component)] as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Player.objects)
                if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Attach(transformType);
            Player.objects.Add(this);
            foreach (var type in components)
                if (type != transformType) AddComponent(type);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Sync();
        }

        internal void Sync()
        {
            foreach (var c in components.ToArray()) c.Sync();
            foreach (var child in transform.children.ToArray()) child.gameObject.Sync();
        }

        Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(require.type.IsInstanceOfType)) AddComponent(require.type);
            var c = Attach(type);
            c.Sync();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>Calls the method, of any visibility, on every MonoBehaviour that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Messages reach MonoBehaviours even when the object is inactive, and nothing is
            // reported when no component has the method; Unity skips inactive objects and by
            // default logs an error when there is no receiver.
            foreach (var c in components.ToArray()) if (c is MonoBehaviour) c.Message(methodName, value);
        }

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name) { tag = tag };
            clone.active = parent != null && active;
            clone.transform.parent = parent;
            foreach (var c in components)
            {
                var copy = c is Transform ? clone.transform : clone.Attach(c.GetType());
                // Only public instance fields are copied, and references keep pointing at the
                // originals; Unity also copies private serialized fields and points references to
                // objects inside the cloned hierarchy at their clones.
                foreach (var field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(copy, field.GetValue(c));
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            }
            foreach (var child in transform.children) child.gameObject.Clone(clone.transform);
            return clone;
        }

        internal override void DestroyNow()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray()) c.DestroyNow();
            base.DestroyNow();
            transform.parent?.children.Remove(transform);
            Player.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken, live, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal virtual bool isEnabled { get { return true; } }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object's active and enabled state changes.</summary>
        internal void Sync()
        {
            if (destroyed || Player.loading) return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Message("Awake");
            }
            if (!active && this is MonoBehaviour m) m.StopAllCoroutines();
            bool want = active && isEnabled;
            if (want == live) return;
            live = want;
            Message(want ? "OnEnable" : "OnDisable");
        }

        internal MethodInfo Method(string name)
        {
            var key = (GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                methods[key] = method;
            }
            return method;
        }

        /// <summary>Calls a message by name; an exception is logged and the frame goes on, as in the engine.</summary>
        internal object Message(string name, object value = null)
        {
            var method = Method(name);
            if (method == null) return null;
            var parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
                args = new[] { value is IConvertible && value.GetType() != parameters[0].ParameterType ? Convert.ChangeType(value, parameters[0].ParameterType) : value };
            try
            {
                return method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (live) Message("OnDisable");
            if (awoken) Message("OnDestroy");
            live = false;
            base.DestroyNow();
            gameObject.components.Remove(this);
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>This object's components first, then those of its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(GetComponents<T>());
            foreach (var child in transform.children)
                if (child.gameObject.activeSelf) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set { on = value; Sync(); }
        }

        internal override bool isEnabled { get { return on; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// Returns nothing in this stub, whereas Unity returns a Coroutine handle that can be
        /// passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { StartCoroutine(routine, null); }

        public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Message(methodName), methodName); }

        void StartCoroutine(IEnumerator routine, string name)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + gameObject.name + " is inactive");
                return;
            }
            var r = new Player.Routine { owner = this, name = name, body = routine };
            Player.routines.Add(r);
            r.Resume();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var r in Player.routines) if (r.owner == this && r.name == methodName) r.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var r in Player.routines) if (r.owner == this) r.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add((this, methodName, Player.time + time));
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
