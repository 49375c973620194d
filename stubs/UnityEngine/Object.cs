// Stand-in for the Unity engine: objects, components and behaviours. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and reads false, as in the engine.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            // The object is destroyed at once here, while Unity destroys it only after the current
            // Update loop. A destroyed object compares equal to null straight away in this stub.
            if (obj) obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in EngineLoop.components.ToArray())
                if (c is T found && !c.destroyed && c.gameObject.activeInHierarchy) return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            EngineLoop.components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Activate(true);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed) return found;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Propagate(activeInHierarchy);
        }

        void Propagate(bool active)
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.Activate(active);
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) child.gameObject.Propagate(active);
        }

        // Calls the named method on every script of this object, as animation events do.
        public void SendMessage(string methodName)
        {
            // A name that no script has is silently skipped here, while Unity's SendMessage logs
            // an error by default.
            foreach (Component c in components.ToArray()) EngineLoop.Send(c, methodName);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) c.DestroyNow();
            transform.parent?.children.Remove(transform);
            destroyed = true;
            EngineLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Only OnDisable is sent; OnDestroy, which Unity sends to a destroyed script, never is
            // here.
            if (this is Behaviour b && b.isActiveAndEnabled) EngineLoop.Send(this, "OnDisable");
            destroyed = true;
            gameObject.components.Remove(this);
            EngineLoop.components.Remove(this);
            EngineLoop.routines.RemoveAll(r => r.owner == this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                bool was = isActiveAndEnabled;
                isEnabled = value;
                if (awake && was != isActiveAndEnabled) EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => !destroyed && isEnabled && gameObject.activeInHierarchy;

        // Awake the first time the object is active, then OnEnable/OnDisable as it turns on and off.
        internal void Activate(bool active)
        {
            if (active && !awake)
            {
                awake = true;
                EngineLoop.Send(this, "Awake");
            }
            if (!isEnabled || destroyed) return;
            EngineLoop.Send(this, active ? "OnEnable" : "OnDisable");
            if (!active) EngineLoop.routines.RemoveAll(r => r.owner == this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine);

        // As in the engine, a value given to a method that takes none is an error and starts nothing.
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            // A name with no method throws a NullReferenceException here, while Unity only logs an
            // error.
            System.Reflection.MethodInfo m = EngineLoop.Find(GetType(), methodName);
            if (value != null && m.GetParameters().Length == 0)
            {
                Console.Error.WriteLine("Failed to call " + methodName + ": it takes no parameter");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return StartCoroutine((IEnumerator)EngineLoop.Invoke(m, this, args));
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal object wait;
        internal float until;
        internal int frame;
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => children.Count;
        public Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            // The parent's position is simply added, ignoring its rotation and scale. Rotation
            // here is never combined with the parent's, unlike Unity's world transforms.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Setting the parent keeps the world position, as in the engine.
        public Transform parent
        {
            get => parentTransform == null ? null : parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
