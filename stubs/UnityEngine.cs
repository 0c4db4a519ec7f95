// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// MonoBehaviour and Transform, with only the members the game's scripts use. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().Name + ")"; }

        internal Object CloneMembers() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object o) { Engine.destroyQueue.Add(o); }
        public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            // Marks the object itself for keeping even when it has a parent, unlike Unity, which
            // applies DontDestroyOnLoad only to root objects.
            GameObject go = o is Component c ? c.gameObject : (GameObject)o;
            go.keep = true;
        }
        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject go = Engine.Clone(original, null);
            go.transform.position = position;
            go.transform.rotation = rotation;
            Engine.Refresh(go);
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool self = true, keep;

        /// <summary>Adds the object to the current scene; a RectTransform in components replaces the Transform.</summary>
        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            // Of the listed types only RectTransform has an effect here; Unity adds a component
            // for each type in the list.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return self; } }
        public bool active { get { return self; } set { SetActive(value); } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.Refresh(this);
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }
        /// <summary>The first active object of that name, looking in the loaded scene before the objects kept across loads.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Where(o => !o.destroyed && o.name == name && o.activeInHierarchy).OrderBy(o => Root(o).keep).FirstOrDefault();
        }
        static GameObject Root(GameObject o) { return o.transform.parent == null ? o : Root(o.transform.parent.gameObject); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Engine.Tree(transform).Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, on;
        public void Invoke(string methodName, float time) { Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Engine.time + time }); }
        /// <summary>
        /// Returns nothing in this stub, unlike Unity, where StartCoroutine returns a Coroutine
        /// that StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Timer { owner = this, routine = routine }); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                Engine.Refresh(gameObject);
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Matches direct children by name only, unlike Unity's Transform.Find, which also follows
        /// slash-separated paths through descendants.
        /// </summary>
        public Transform Find(string n) { return children.Find(c => c.name == n); }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
