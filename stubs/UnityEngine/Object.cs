// Stand-in for the Unity engine (UnityEngine.dll): objects, game objects and components.
// Unity is not rebuilt; this holds only what the game's scripts, the other stand-ins and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>As in Unity, a destroyed object tests false and equal to null.</summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aDead = !a, bDead = !b;
            if (aDead || bDead) return aDead && bDead;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name; }

        /// <summary>
        /// Destruction here happens at once: OnDisable is sent and the object is gone before
        /// Destroy returns, whereas Unity delays it until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) EngineLoop.DestroyObject(go);
            else if (obj is Component c) EngineLoop.DestroyComponent(c);
        }

        /// <summary>
        /// For a child, its root is marked as kept here; Unity's DontDestroyOnLoad only takes
        /// effect on root objects and just logs a warning for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.place = Place.Kept;
        }

        /// <summary>
        /// Clones the original's whole hierarchy with its components; references that point inside
        /// the original point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)EngineLoop.Clone(original, position, rotation);
        }
    }

    internal enum Place { Scene, Kept, Prefab }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Place place = Place.Scene;
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            EngineLoop.Register(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                {
                    if (!t.gameObject.active || t.gameObject.destroyed) return false;
                    if (t.parentTransform == null) return t.gameObject.place != Place.Prefab;
                }
                return false;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineLoop.Refresh(this);
        }

        public T GetComponent<T>()
        {
            if (transform is T t) return t;
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            if (transform is T t) found.Add(t);
            foreach (Component c in components)
            {
                if (c is T match) found.Add(match);
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            EngineLoop.Attach(this, c);
            EngineLoop.Refresh(this);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives null here, since the stub only compares strings; Unity
        /// throws instead.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.Objects())
            {
                if (go.tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        /// <summary>Calls the named method on every script of this object, private ones too, with the value if one is given.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A script that lacks the method is skipped silently here, whereas Unity's
            // SendMessage, which requires a receiver by default, logs an error when no script has
            // the method.
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb) EngineLoop.Send(mb, methodName, value == null ? new object[0] : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null) t = t.parentTransform;
                return t;
            }
        }

        /// <summary>Hangs this under a parent, keeping the local position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            // Unity's one-argument SetParent keeps the world position, rotation and scale instead,
            // so here a parent that is moved or turned shifts the child with it.
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>Turns the transform so that its forward (z) axis points at the target.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it sends neither OnEnable nor OnDisable, which Unity's
        /// enabled property sends at once; the change only counts when the loop next refreshes the
        /// object through SetActive, AddComponent or a clone.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;
        internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Calls the named method after that many seconds of scaled game time.</summary>
        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, float>(methodName, time));
        }

        /// <summary>Runs the routine to its first yield now, and on from there as the frames go.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            coroutines.Add(c);
            EngineLoop.Resume(this, c);
            return c;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
