// Stand-in for the game engine's player loop and its host side. The host (the example program or a
// test) plays the engine's part: it launches, registers scenes and prefabs, presses keys and runs frames.
// Plain code written from the game's calls; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner; public string method; public float time, rate;
            public Invocation(MonoBehaviour owner, string method, float time, float rate)
            {
                this.owner = owner; this.method = method; this.time = time; this.rate = rate;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static AsyncOperation pendingLoad;
        internal static int activeScene = -1, frameCount;
        static int deferring;
        static readonly List<GameObject> deferred = new List<GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static float fixedTime;

        // ---- host side ----

        /// <summary>A new start of the game, as a fresh launch of the app: everything the last run left
        /// (objects, scenes, prefabs, timers, keys, what was seen) is dropped, and the app's data folder is
        /// set to persistentDataPath, from which PlayerPrefs are read back.</summary>
        public static void Launch(string persistentDataPath)
        {
            foreach (GameObject go in objects.ToArray()) if (go && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear(); resources.Clear();
            keysDown.Clear(); keysNext.Clear(); deferred.Clear();
            pendingLoad = null; activeScene = -1; frameCount = 0; fixedTime = 0;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1;
            Application.openedURLs.Clear(); Application.quitRequested = false; Handheld.vibrations = 0;
            Debug.lines.Clear(); GUI.drawn.Clear(); GUI.matrix = Matrix4x4.identity;
            UnityEngine.Analytics.Analytics.events.Clear(); UnityEngine.Advertisements.Advertisement.shown = 0;
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.ReadBack();
        }

        /// <summary>Registers a scene in build order; build makes the scene's objects.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Makes a prefab: an object that gets no messages and that Find does not see, registered
        /// under a Resources path when one is given. Parent its children to it before adding their components.</summary>
        public static GameObject MakePrefab(string name, string resourcesPath = null)
        {
            GameObject go = new GameObject(name) { prefab = true };
            if (resourcesPath != null) resources[resourcesPath] = go;
            return go;
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        /// <summary>Runs one frame: pending Starts, fixed steps, Update, invokes and coroutines due, OnGUI,
        /// then end-of-frame destroys and a scene load that was asked for.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            frameCount++;
            keysDown.Clear(); keysDown.UnionWith(keysNext); keysNext.Clear();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            for (int round = 0; round < 10; round++)
            {
                List<Component> waiting = Scripts().FindAll(c => !c.started);
                if (waiting.Count == 0) break;
                foreach (Component c in waiting)
                    if (!c.started && c.live) { c.started = true; Send(c, "Start"); }
            }
            fixedTime += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // Fixed steps run until the accumulated time is used up, with no cap. Unity limits a
            // long frame's catch-up by Time.maximumDeltaTime, so a large seconds value here runs
            // more FixedUpdate calls and physics steps than Unity would.
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                EachStarted("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            EachStarted("Update");
            RunInvokes();
            RunCoroutines();
            // OnGUI is sent once per frame here. Unity calls it at least twice per frame, for the
            // layout and repaint events, and again for each input event.
            EachStarted("OnGUI");
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
                if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            if (pendingLoad != null) LoadNow();
        }

        // ---- the engine's own part ----

        internal static List<GameObject> Live() { return objects.FindAll(go => go.activeInHierarchy); }

        static List<Component> Scripts()
        {
            List<Component> found = new List<Component>();
            foreach (GameObject go in Live())
                foreach (Component c in go.components) if (c is MonoBehaviour && c.live) found.Add(c);
            return found;
        }

        static void EachStarted(string message)
        {
            foreach (Component c in Scripts()) if (c.started && c.live) Send(c, message);
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject go in Subtree(child.gameObject)) yield return go;
        }

        /// <summary>Calls a script's method by name, private ones too; an exception is logged, as the engine does.</summary>
        internal static void Send(Component target, string name, object arg = null)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
                methods[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Brings each script of the object tree to its state: Awake once the object is active,
        /// then OnEnable or OnDisable as it turns live or not.</summary>
        internal static void Refresh(GameObject root)
        {
            if (deferring > 0) { if (!deferred.Contains(root)) deferred.Add(root); return; }
            foreach (GameObject go in Subtree(root))
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Behaviour b) || c.destroyed) continue;
                    if (go.activeInHierarchy && !c.awoken && c is MonoBehaviour) { c.awoken = true; Send(c, "Awake"); }
                    bool live = go.activeInHierarchy && b.isEnabled && !c.destroyed;
                    if (live == c.live) continue;
                    c.live = live;
                    if (c is MonoBehaviour) Send(c, live ? "OnEnable" : "OnDisable");
                    else if (live) c.OnLive();
                }
        }

        static void Defer() { deferring++; }
        static void Flush()
        {
            if (--deferring > 0) return;
            GameObject[] all = deferred.ToArray();
            deferred.Clear();
            foreach (GameObject go in all) if (go) Refresh(go);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // Destroying a Transform is silently ignored here, whereas Unity logs an error telling
            // the caller to destroy the game object instead.
            if (obj is Transform) return;
            if (obj is Component c)
            {
                Kill(c);
                c.go.components.Remove(c);
                return;
            }
            if (!(obj is GameObject root)) { obj.destroyed = true; return; }
            List<GameObject> tree = new List<GameObject>(Subtree(root));
            foreach (GameObject go in tree) foreach (Component k in go.components.ToArray()) Kill(k);
            foreach (GameObject go in tree) { go.destroyed = true; objects.Remove(go); }
            if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c.live) { c.live = false; if (c is MonoBehaviour) Send(c, "OnDisable"); }
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
        }

        // ---- instantiation: the whole tree is copied, and references inside it point at the copies ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            // Only GameObjects and components can be instantiated in this stub. Unity's
            // Instantiate also copies other objects, such as ScriptableObjects and materials.
            if (source == null) throw new NotSupportedException("Instantiate of " + original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Defer();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPos = position ?? source.transform.position;
            copy.transform.localRot = rotation ?? source.transform.rotation;
            Refresh(copy);
            Flush();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            Transform st = source.transform;
            Transform ct = st is RectTransform srt ? RectTransform.Replace(copy.transform) : copy.transform;
            if (ct is RectTransform crt) crt.sizeDelta = ((RectTransform)st).sizeDelta;
            ct.localPos = st.localPos; ct.localRot = st.localRot; ct.localScl = st.localScl;
            map[st] = ct;
            if (parent != null) { ct.parentTransform = parent; parent.children.Add(ct); }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = copy;
                if (made is Behaviour b) b.isEnabled = ((Behaviour)c).isEnabled;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in st.children) CopyTree(child.gameObject, ct, map);
            return copy;
        }

        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        /// <summary>Copies what the engine would serialize: a script's public and [SerializeField] fields,
        /// every field of an engine component. Read-only fields, delegates and engine helper objects (events)
        /// stay as the copy's constructor made them.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineType = t.Assembly == engineAssembly;
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object value = f.GetValue(from);
                    if (value != null && !(value is Object) && !(value is IList) && !(value is string) && !value.GetType().IsValueType
                        && value.GetType().Assembly == engineAssembly) continue;
                    // A field holding an instance of one of the game's own plain classes is set to
                    // that same instance, so the original and the clone share it; a list of such
                    // items is a new list of the same items. Unity serializes such fields, so the
                    // clone gets its own copies.
                    f.SetValue(to, Remap(value, map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array made = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) made.SetValue(Remap(array.GetValue(i), map), i);
                return made;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList made = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) made.Add(Remap(item, map));
                return made;
            }
            return value;
        }

        // ---- invokes and coroutines ----

        static void RunInvokes()
        {
            for (int guard = 0; guard < 10000; guard++)
            {
                Invocation due = null;
                foreach (Invocation i in invokes) if (i.time <= Time.time + 1e-5f && (due == null || i.time < due.time)) due = i;
                if (due == null) return;
                if (!due.owner) { invokes.Remove(due); continue; }
                if (due.rate > 0) due.time += due.rate; else invokes.Remove(due);
                Send(due.owner, due.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = frameCount;
            try
            {
                if (c.routine.MoveNext()) { c.waitFor = c.routine.Current; return; }
            }
            catch (Exception e) { Debug.LogException(e); }
            c.done = true;
            coroutines.Remove(c);
        }

        static void RunCoroutines()
        {
            for (bool moved = true; moved;)
            {
                moved = false;
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.done) continue;
                    if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
                    bool ready = c.waitFor is Coroutine inner ? inner.done
                        : c.waitFor is AsyncOperation op ? op.isDone : c.lastFrame < frameCount;
                    if (ready) { Step(c); moved = true; }
                }
            }
        }

        // ---- scenes ----

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            // An unknown scene name throws ArgumentException here, whereas Unity logs an error and
            // loads nothing.
            if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
            return index;
        }

        /// <summary>Every root object, active or not, that is not a prefab nor kept by DontDestroyOnLoad goes,
        /// the new scene is built, its objects are woken, then every script hears OnLevelWasLoaded.</summary>
        static void LoadNow()
        {
            AsyncOperation op = pendingLoad;
            pendingLoad = null;
            foreach (GameObject go in objects.ToArray())
                if (go && go.transform.parent == null && !go.kept && !go.prefab) DestroyNow(go);
            destroyQueue.RemoveAll(d => !d.Key);
            activeScene = op.sceneIndex;
            Defer();
            scenes[op.sceneIndex].Value();
            Flush();
            foreach (Component c in Scripts()) Send(c, "OnLevelWasLoaded", op.sceneIndex);
            op.isDone = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingLoad = new AsyncOperation { sceneIndex = sceneBuildIndex }; }
        public static void LoadScene(string sceneName) { LoadScene(Engine.SceneIndex(sceneName)); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return Engine.pendingLoad;
        }
        public static Scene GetActiveScene()
        {
            int i = Engine.activeScene;
            return new Scene { buildIndex = i, name = i >= 0 ? Engine.scenes[i].Key : "" };
        }
    }
}
