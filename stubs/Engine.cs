// Stand-in for the Unity engine: its player loop. It builds scenes through the host's
// SceneBuilder, sends the scripts their messages in Unity's order, runs coroutines, triggers and
// destruction, all in simulated frames of 1/60 s with no waiting on the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool loading;
        private static bool focusSent;
        private static int? sceneToLoad;
        private static AsyncOperation sceneOperation;

        /// <summary>Builds the scene with the given build index in code; the host sets it.</summary>
        public static Action<int> SceneBuilder;
        public static bool QuitRequested;
        /// <summary>Exceptions thrown by the scripts; each is printed and play goes on.</summary>
        public static readonly List<string> Errors = new List<string>();

        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        /// <summary>Destroys all but the objects kept by DontDestroyOnLoad, builds the scene, wakes it.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    DestroyNow(go, true);
                }
            }
            objects.RemoveAll(o => o.destroyed);
            int first = objects.Count;
            loading = true;
            try
            {
                SceneBuilder(index);
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Skip(first).ToList())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToList())
                    {
                        Wake(c);
                    }
                }
            }
            ProcessDestroys();
        }

        public static void Run(float seconds)
        {
            // Steps round(seconds × 60) simulated frames with no waiting on the clock, so Run(0.5)
            // is 30 frames; a call to Application.Quit only stops this loop early and closes
            // nothing.
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            List<Behaviour> scripts = Scripts();
            foreach (Behaviour b in scripts)
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (!focusSent)
            {
                focusSent = true;
                foreach (Behaviour b in Scripts())
                {
                    if (Runs(b))
                    {
                        Send(b, "OnApplicationFocus", true);
                    }
                }
            }
            if (Time.timeScale != 0)
            {
                Triggers();
            }
            // Update is the only per-frame message sent; Unity also sends FixedUpdate and
            // LateUpdate, which this loop never calls.
            foreach (Behaviour b in scripts)
            {
                if (Runs(b) && b.started)
                {
                    Send(b, "Update");
                }
            }
            RunCoroutines(false);
            RunCoroutines(true);
            ProcessDestroys();
            Input.EndFrame();
            // A requested scene replaces the current one at the end of the frame that asked for
            // it, and its AsyncOperation is marked done right after, so a coroutine yielding it
            // resumes next frame if its owner survived the load; Unity's LoadSceneAsync can span
            // several frames.
            if (sceneToLoad.HasValue)
            {
                int index = sceneToLoad.Value;
                AsyncOperation op = sceneOperation;
                sceneToLoad = null;
                sceneOperation = null;
                LoadScene(index);
                if (op != null)
                {
                    op.isDone = true;
                }
            }
        }

        /// <summary>For tests: destroys everything at once and starts from a blank engine.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            contacts.Clear();
            sceneToLoad = null;
            sceneOperation = null;
            focusSent = false;
            QuitRequested = false;
            Errors.Clear();
            PlayerPrefs.Clear();
            Time.Reset();
            Input.EndFrame();
            LeftJoystick.held = Vector3.zero;
            RightJoystick.held = Vector3.zero;
            Advertisement.answer = ShowResult.Failed;
        }

        internal static void RequestLoad(int index, AsyncOperation op)
        {
            sceneToLoad = index;
            sceneOperation = op;
        }

        private static List<Behaviour> Scripts()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects.ToList())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour m)
                        {
                            list.Add(m);
                        }
                    }
                }
            }
            return list;
        }

        private static bool Runs(Behaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        // ---- messages -------------------------------------------------------------------------

        private static MethodInfo Find(Type type, string message, int arity)
        {
            if (!methods.TryGetValue((type, message), out MethodInfo found))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arity);
                    if (found != null)
                    {
                        break;
                    }
                }
                methods[(type, message)] = found;
            }
            return found;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour))
            {
                return;
            }
            MethodInfo m = Find(c.GetType(), message, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        private static void Report(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace;
            Errors.Add(text);
            Console.WriteLine(text);
        }

        // ---- activation -----------------------------------------------------------------------

        internal static void Added(Component c)
        {
            if (!loading && c.gameObject.activeInHierarchy)
            {
                Wake(c);
            }
        }

        private static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        private static void Sleep(Component c)
        {
            if (c is Collider)
            {
                contacts.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c);
            }
            if (c is Behaviour b && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            if (c is MonoBehaviour m)
            {
                StopAllCoroutines(m);
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.destroyed || go.active == value)
            {
                return;
            }
            bool wasActive = go.activeInHierarchy;
            go.active = value;
            HierarchyChanged(go, wasActive);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (loading || go.activeInHierarchy == wasActive)
            {
                return;
            }
            Walk(go, go.activeInHierarchy);
        }

        private static void Walk(GameObject go, bool activating)
        {
            foreach (Component c in go.components.ToList())
            {
                if (activating)
                {
                    Wake(c);
                }
                else
                {
                    Sleep(c);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.active)
                {
                    Walk(child.gameObject, activating);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (loading || !b.awoken || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        // ---- destruction ----------------------------------------------------------------------

        internal static void Destroy(Object obj)
        {
            if (obj && !toDestroy.Contains(obj))
            {
                toDestroy.Add(obj);
            }
        }

        private static void ProcessDestroys()
        {
            while (toDestroy.Count > 0)
            {
                List<Object> batch = toDestroy.ToList();
                toDestroy.Clear();
                foreach (Object obj in batch)
                {
                    if (obj is GameObject go)
                    {
                        DestroyNow(go, true);
                    }
                    else if (obj is Component c && !c.destroyed)
                    {
                        Sleep(c);
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
            objects.RemoveAll(o => o.destroyed);
        }

        private static void DestroyNow(GameObject go, bool detach)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                Walk(go, false);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyNow(child.gameObject, false);
            }
            // OnDisable goes out through Walk, but no OnDestroy is sent here or for a lone
            // destroyed component, unlike Unity, which calls OnDestroy on each script that is
            // destroyed.
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour m)
                {
                    StopAllCoroutines(m);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            if (detach)
            {
                go.transform.SetParentRaw(null);
            }
        }

        // ---- Instantiate ----------------------------------------------------------------------

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (KeyValuePair<object, object> pair in map.ToList())
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, (Component)pair.Value, map);
                    }
                }
            }
            finally
            {
                loading = wasLoading;
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            if (!loading && copy.activeInHierarchy)
            {
                Walk(copy, true);
            }
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParentRaw(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component nc = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(nc);
                    map[c] = nc;
                }
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Copies what Unity would serialize: a script's public and [SerializeField] fields, and an
        /// engine component's state. References into the copied hierarchy point at the copy.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour fb)
            {
                ((Behaviour)to).enabled = fb.enabled;
            }
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool script = t.Assembly != engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    {
                        continue;
                    }
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
        }

        private static object MapValue(object value, Dictionary<object, object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(MapValue(item, map));
                }
                return copy;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(MapValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            // Any other value is copied as is, so a field holding an instance of a plain class is
            // shared by the original and the clone, whereas Unity's serialization gives the clone
            // its own copy of a [Serializable] class.
            return value;
        }

        // ---- coroutines -----------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null)
            {
                co.done = true;
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner)
                {
                    co.done = true;
                }
            }
        }

        private static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Report(e);
                return;
            }
            object wait = co.routine.Current;
            co.waitFor = wait;
            co.frame = Time.frameCount;
            if (wait is WaitForSeconds ws)
            {
                co.until = Time.timeD + ws.seconds;
            }
            else if (wait is WaitForSecondsRealtime wr)
            {
                co.until = Time.unscaledTimeD + wr.seconds;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object wait = co.waitFor;
            if (wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || Time.frameCount <= co.frame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.timeD + 1e-6 >= co.until;
            }
            if (wait is WaitForSecondsRealtime)
            {
                return Time.unscaledTimeD + 1e-6 >= co.until;
            }
            if (wait is Coroutine other)
            {
                return other.done;
            }
            if (wait is AsyncOperation op)
            {
                return op.isDone;
            }
            // Anything else, such as null or a yielded IEnumerator, resumes on the next frame;
            // Unity runs a yielded IEnumerator as a nested coroutine and waits for it to end.
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && Ready(co, endOfFrame))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- triggers -------------------------------------------------------------------------

        private static void Triggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        // Only enabled SphereColliders take part, with no isTrigger, Rigidbody,
                        // centre offset or scale looked at, unlike Unity, which needs a trigger
                        // collider and a Rigidbody on one side of the pair.
                        if (c is SphereCollider s && s.enabled)
                        {
                            colliders.Add(s);
                        }
                    }
                }
            }
            Vector3[] centres = colliders.Select(c => c.transform.position).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                float ri = ((SphereCollider)colliders[i]).radius;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    float r = ri + ((SphereCollider)colliders[j]).radius;
                    // A pair touches when the centre distance is at most the summed radii,
                    // compared squared: radii 0.5 and 0.5 touch 1 unit apart (1 ≤ 1) but not 1.01
                    // apart (1.0201 > 1).
                    if ((centres[i] - centres[j]).sqrMagnitude <= r * r)
                    {
                        (Collider, Collider) pair = (colliders[i], colliders[j]);
                        now.Add(pair);
                        if (!contacts.Contains(pair))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }
            List<(Collider, Collider)> left = contacts.Where(p => !now.Contains(p)).ToList();
            contacts.Clear();
            contacts.UnionWith(now);
            // Exits are sent before enters and there is no OnTriggerStay, which Unity sends each
            // physics step while a pair stays in contact.
            foreach ((Collider a, Collider b) in left)
            {
                Touch(a, b, "OnTriggerExit");
            }
            foreach ((Collider a, Collider b) in entered)
            {
                Touch(a, b, "OnTriggerEnter");
            }
        }

        private static void Touch(Collider a, Collider b, string message)
        {
            Notify(a, b, message);
            Notify(b, a, message);
        }

        private static void Notify(Collider self, Collider other, string message)
        {
            foreach (Component c in self.gameObject.components.ToList())
            {
                // Only enabled, awake scripts on the collider's own object hear it; Unity also
                // sends trigger messages to disabled scripts and to the object that holds the
                // attached Rigidbody.
                if (c is MonoBehaviour m && Runs(m) && other.gameObject.activeInHierarchy && !other.destroyed)
                {
                    Send(m, message, other);
                }
            }
        }
    }
}
