// Stand-in for the Unity engine (UnityEngine.dll): the player loop. It wakes objects, sends the
// messages that Unity sends by name (Awake, OnEnable, OnDisable, Start, Update, OnTrigger...),
// steps frames, runs Invoke and coroutines on scaled time, loads scenes and clones prefabs.
// The host drives it: it builds scenes, steps frames and hands trigger contacts in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Set by the host: builds the named scene's objects.</summary>
        public static Action<string> SceneBuilder;

        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static List<KeyValuePair<MonoBehaviour, Coroutine>> endOfFrame = new List<KeyValuePair<MonoBehaviour, Coroutine>>();
        static List<Contact> contacts = new List<Contact>();
        static List<AsyncOperation> loads = new List<AsyncOperation>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building, frameCount;
        static List<MonoBehaviour> built = new List<MonoBehaviour>();

        /// <summary>A car's object touching a trigger, with where both stood when it began: with no shapes here, a moved object has left.</summary>
        class Contact
        {
            public GameObject body;
            public Collider other;
            public Vector3 bodyAt, otherAt;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Every live object in the loaded scene and those kept across loads, oldest first.</summary>
        public static List<GameObject> Objects()
        {
            return objects.FindAll(o => !o.destroyed && o.transform.root.gameObject.place != Place.Prefab);
        }

        /// <summary>
        /// Runs the action with messages held back, as a scene file is read before it wakes; then
        /// wakes the scripts made meanwhile in the order they were added.
        /// </summary>
        public static void Build(Action action)
        {
            building++;
            try { action(); }
            finally { building--; }
            if (building > 0) return;
            List<MonoBehaviour> woken = new List<MonoBehaviour>(built);
            built.Clear();
            foreach (MonoBehaviour mb in woken) Wake(mb);
        }

        /// <summary>Takes a built object out of the scene: a prefab, woken only in its clones.</summary>
        public static void MakePrefab(GameObject go) { go.place = Place.Prefab; }

        /// <summary>Destroys the loaded scene's objects, keeping those kept across loads, and builds the named one.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentTransform == null && go.place == Place.Scene) DestroyObject(go);
            }
            contacts.Clear();
            Build(() => SceneBuilder(sceneName));
        }

        internal static AsyncOperation BeginLoad(string sceneName)
        {
            AsyncOperation op = new AsyncOperation(sceneName);
            loads.Add(op);
            return op;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the scripts whose object changed state.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (building > 0) { if (!built.Contains(mb)) built.Add(mb); }
                    else Wake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void Wake(MonoBehaviour mb)
        {
            bool on = !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
            if (on && !mb.isOn)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                    if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
                }
                mb.isOn = true;
                Send(mb, "OnEnable");
                if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
            else if (!on && mb.isOn)
            {
                mb.isOn = false;
                mb.coroutines.Clear();
                Send(mb, "OnDisable");
            }
        }

        internal static void DestroyObject(GameObject go)
        {
            go.active = false;
            Refresh(go);
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components.ToArray()) Forget(c);
            foreach (Transform child in go.transform.children.ToArray()) Forget(child.gameObject);
            go.transform.destroyed = true;
            contacts.RemoveAll(p => p.body == go || p.other.gameObject == go);
        }

        /// <summary>
        /// Neither this path nor the GameObject path ever sends OnDestroy, which Unity sends to
        /// destroyed scripts whose object had been active.
        /// </summary>
        static void Forget(Component c)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                pendingStart.Remove(mb);
                mb.invokes.Clear();
                mb.coroutines.Clear();
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.isOn)
            {
                mb.isOn = false;
                Send(mb, "OnDisable");
            }
            Forget(c);
        }

        /// <summary>Calls a script's method by name, private ones too; a method it lacks is skipped.</summary>
        public static void Send(MonoBehaviour mb, string methodName, params object[] args)
        {
            Type type = mb.GetType();
            string key = type.FullName + "." + methodName + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.GetParameters().Length == args.Length) { method = m; break; }
                    }
                }
                methods[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>
        /// The car's object starts touching a trigger: OnTriggerEnter now, OnTriggerStay each frame
        /// until the contact ends or a script moves either object away.
        /// </summary>
        public static void BeginContact(GameObject body, Collider other)
        {
            contacts.Add(new Contact { body = body, other = other, bodyAt = body.transform.position, otherAt = other.transform.position });
            // Only the scripts on the body get OnTriggerEnter, and later OnTriggerStay and
            // OnTriggerExit; Unity also sends these messages to the scripts on the other
            // collider's object.
            SendAll(body, "OnTriggerEnter", other);
        }

        public static void EndContact(GameObject body, Collider other)
        {
            if (contacts.RemoveAll(p => p.body == body && p.other == other) > 0) SendAll(body, "OnTriggerExit", other);
        }

        static void SendAll(GameObject go, string methodName, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.isOn) Send(mb, methodName, arg);
            }
        }

        /// <summary>One frame of the given seconds of real time.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            frameCount++;
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress here rises by a fixed 0.3 per frame, up to 0.9, whatever is being
                // loaded. It reaches 0.3, 0.6 and 0.9 over three frames, and the scene loads on
                // the fourth frame once activation is allowed; Unity's progress follows the real
                // loading work.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadScene(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            while (pendingStart.Count > 0)
            {
                MonoBehaviour mb = pendingStart[0];
                pendingStart.RemoveAt(0);
                if (mb.isOn && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (Contact p in contacts.ToArray())
            {
                if (!contacts.Contains(p)) continue;
                if (p.body.transform.position != p.bodyAt || p.other.transform.position != p.otherAt) EndContact(p.body, p.other);
                else SendAll(p.body, "OnTriggerStay", p.other);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.isOn && mb.started) Send(mb, "Update");
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                for (int i = 0; i < mb.invokes.Count; i++)
                {
                    KeyValuePair<string, float> call = mb.invokes[i];
                    float left = call.Value - Time.deltaTime;
                    if (left > 1e-4f) { mb.invokes[i] = new KeyValuePair<string, float>(call.Key, left); continue; }
                    mb.invokes.RemoveAt(i--);
                    Send(mb, call.Key);
                    if (mb.destroyed) break;
                }
                foreach (Coroutine c in mb.coroutines.ToArray())
                {
                    if (c.wait is WaitForEndOfFrame || c.frame == frameCount || !mb.coroutines.Contains(c)) continue;
                    if (c.wait is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 1e-4f) continue;
                    Resume(mb, c);
                }
            }
            foreach (KeyValuePair<MonoBehaviour, Coroutine> p in endOfFrame.ToArray())
            {
                endOfFrame.Remove(p);
                if (p.Key.coroutines.Contains(p.Value)) Resume(p.Key, p.Value);
            }
        }

        internal static void Resume(MonoBehaviour mb, Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            c.wait = more ? c.routine.Current : null;
            c.frame = frameCount;
            if (!more) mb.coroutines.Remove(c);
            else if (c.wait is WaitForEndOfFrame) endOfFrame.Add(new KeyValuePair<MonoBehaviour, Coroutine>(mb, c));
        }

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Copies what Unity serializes: public fields and [SerializeField] ones, not [NonSerialized].</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Any public field is copied whatever its type, so a Dictionary or delegate
                    // field ends up shared with the original. Unity skips types it cannot
                    // serialize, which leaves the clone's own initial value in place.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            // Only Unity objects and arrays are remapped, so a List or a serializable class held
            // in a field is shared between the original and the clone; Unity's Instantiate gives
            // the clone its own copy.
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
