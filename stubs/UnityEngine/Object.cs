// A stand-in for the Unity engine, not Unity: only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null is false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        // As in Unity: copies the object with its children and components, and points every reference inside the copy at the copy.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            foreach (var o in map.Values)
                for (var t = o.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(o, Remap(f.GetValue(o), map));
            copy.transform.parent = null;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// This takes effect at once and only for a GameObject, whereas Unity's Destroy waits for
        /// the end of the frame.
        /// </summary>
        public static void Destroy(GameObject g)
        {
            GameObject.all.Remove(g);
            g.transform.parent = null;
        }

        static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
        {
            var c = (GameObject)g.MemberwiseClone();
            map[g] = c;
            GameObject.all.Add(c);
            c.comps = g.comps.ConvertAll(x => (Component)(map[x] = (Component)x.MemberwiseClone()));
            foreach (var child in g.transform.children) Copy(child.gameObject, map);
            return c;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o && map.TryGetValue(o, out var c)) return c;
            return v is List<Transform> l ? l.ConvertAll(x => (Transform)map[x]) : v;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> comps = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string t) => tag == t;

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            comps.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type t) => comps.Find(t.IsInstanceOfType);
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return new T[0];
            return gameObject.GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Transform : Component
    {
        Transform p;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => p;
            set
            {
                var w = position;
                p?.children.Remove(this);
                p = value;
                p?.children.Add(this);
                position = w;
            }
        }

        public Vector3 position
        {
            get => p ? p.position + localPosition : localPosition;
            set => localPosition = p ? value - p.position : value;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        bool started;
        List<(IEnumerator e, double t)> routines = new List<(IEnumerator, double)>();

        public void StartCoroutine(IEnumerator routine)
        {
            // A step that yields anything but WaitForSeconds is due at once, so a coroutine
            // started from Update runs again in the same Tick; Unity waits a frame after yield
            // return null.
            if (routine.MoveNext()) routines.Add((routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal void Tick()
        {
            if (!started) Call("Start");
            started = true;
            Call("Update");
            var due = routines.FindAll(r => r.t <= Time.now);
            routines.RemoveAll(r => r.t <= Time.now);
            due.ForEach(r => StartCoroutine(r.e));
        }

        void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}
