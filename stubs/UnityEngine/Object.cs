// Stand-in for Unity's engine: objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            Engine.holding++;
            GameObject copy;
            try { copy = Copy(source, null); } finally { Engine.holding--; }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awaken(copy);
            return original is Component oc ? (T)(Object)copy.components[source.components.IndexOf(oc)] : (T)(Object)copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag };
            copy.SetActiveQuiet(source.activeSelf);
            copy.transform.CopyLocal(source.transform);
            if (parent != null) copy.transform.Attach(parent);
            foreach (Component from in source.components.Skip(1))
            {
                Component to = copy.AddComponent(from.GetType());
                // Fields are copied as they are, so references to objects inside the copied
                // hierarchy still point at the originals, whereas Unity redirects them to the
                // clones.
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, f.GetValue(from));
            }
            foreach (Transform child in source.transform.children.ToList()) Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.DestroyLater(obj, t);

        public static void DestroyImmediate(Object obj)
        {
            if (Dead(obj)) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                foreach (Component c in go.components) { c.destroyed = true; Engine.components.Remove(c); }
                go.transform.Detach();
                Engine.objects.Remove(go);
            }
            else if (obj is Component c) { c.gameObject.components.Remove(c); Engine.components.Remove(c); }
            obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool self = true;
        public string tag = "Untagged";
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, typeof(Transform)) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent(types.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        internal void SetActiveQuiet(bool value) => self = value;
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            if (value) Engine.Awaken(this); else Engine.StopCoroutinesUnder(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
            }
            components.Add(c);
            Engine.components.Add(c);
            if (components.Count > 1) Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Matches the whole name only, whereas Unity also treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool awoken, started;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        /// <summary>
        /// Matches on the enumerator alone with no check of the owner, whereas Unity stops it only
        /// on this behaviour.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.routine == routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal int frame;
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyLocal(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }
        internal void Attach(Transform p) { parentTransform = p; p.children.Add(this); }
        internal void Detach() { parentTransform?.children.Remove(this); parentTransform = null; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Detach();
                if (value != null) Attach(value);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Adds the local offset to the parent's position without the parent's rotation or
            // scale, unlike Unity, which applies both: a child at local (1, 0, 0) under a parent
            // turned 90 degrees about y stays at parent + (1, 0, 0) here.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public int childCount => children.Count;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
