// Stand-in for the Unity engine's object model: Object, Component, Behaviour, MonoBehaviour, GameObject, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects count as null once flagged destroyed. Game objects register with Host when created
    /// and keep their Transform as the first component. Lookups walk Host's active objects or a
    /// depth-first child hierarchy.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            return Host.Clone(source, original, source.transform.position, source.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original as GameObject ?? ((Component)original).gameObject, original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Host.destroyQueue.Add((obj, Time.time + t)); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.Active())
            {
                T found = go.GetComponent<T>();
                if (found) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type)
        {
            foreach (GameObject go in gameObject.Hierarchy())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.Run(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class HideInInspector : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool awake, prefab, active = true;

        public string tag = "Untagged";
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            awake = !Host.building;
            Host.objects.Add(this);
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)Add(new T());
            if (awake && activeInHierarchy && c is Behaviour b) Host.Wake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        /// <summary>
        /// This also returns components from inactive children, while Unity's version skips
        /// inactive GameObjects by default.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in Hierarchy())
            {
                T t = go.GetComponent<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Hierarchy())
                    yield return go;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!prefab && !Host.building && was != activeInHierarchy) Host.Activated(this, value);
        }

        /// <summary>
        /// Does nothing when no component has the method, whereas Unity's SendMessage with these
        /// arguments logs an error for a missing receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Host.Method(c.GetType(), methodName, 1);
                if (m != null) m.Invoke(c, new object[] { value });
            }
        }

        /// <summary>
        /// Matches the whole name only, while Unity also treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.Active().FirstOrDefault(go => go.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Active().Where(go => go.tag == tag).ToArray();
        }

        /// <summary>
        /// An unknown tag simply finds nothing here, while Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Host.Active().FirstOrDefault(go => go.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion local = Quaternion.identity;

        public Vector3 localPosition;
        public Quaternion localRotation { get { return local; } set { local = value.Normalized(); } }

        public Transform parent
        {
            get { return parentTransform; }
            // This keeps localPosition and localRotation, so the world pose moves with the new
            // parent, whereas Unity's parent setter keeps the world pose instead.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? local : parentTransform.rotation * local; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 eulerAngles) { localRotation = local * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }
}
