// Engine stand-in: the runtime that Unity would be. It keeps the live objects, calls the
// life-cycle methods, runs the frame loop with Invoke and coroutines, destroys objects and
// loads scenes. The host (Player, tests) drives it through its public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>The loaded scene's name.</summary>
        public static string SceneName { get; private set; }

        /// <summary>True after the game asked to quit (Application.Quit).</summary>
        public static bool QuitRequested { get; internal set; }

        internal static bool Running { get; private set; }

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at, repeat;
        }

        /// <summary>Starts the engine on a data folder and loads the first scene.</summary>
        public static void Start(string dataFolder, string firstScene)
        {
            Reset();
            Application.SetDataFolder(dataFolder);
            LoadSceneNow(firstScene);
        }

        /// <summary>Drops every object and the clocks: a fresh player process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            pendingScene = null; pendingOperation = null; pressed = null; QuitRequested = false; Running = true;
            WWW.ForgetNetwork();
            AssetBundle.UnloadAllAssetBundles(true);
            Time.Reset();
            Input.Clear();
        }

        /// <summary>Runs frames for the given scaled-or-not wall seconds of game time.</summary>
        public static void Run(float seconds)
        {
            // Every frame advances by the same step: 1/targetFrameRate seconds, or 0.02 s when no
            // rate is set. Unity's frame time follows the real clock instead. At a rate of 50,
            // Run(1) runs 50 frames, and even Run(0) runs one.
            float step = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 0.02f;
            int frames = Math.Max(1, (int)Math.Round(seconds / step));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame(step);
        }

        /// <summary>One frame: Start, Update, Invoke, coroutines, destroys, scene loads.</summary>
        public static void Frame(float step)
        {
            Time.Advance(step);
            foreach (MonoBehaviour mb in Behaviours().ToList())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled || mb.started) continue;
                mb.started = true;
                object result = CallMethod(mb, "Start", null, true);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            foreach (MonoBehaviour mb in Behaviours().ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) CallMethod(mb, "Update", null, true);
            foreach (Invocation inv in invokes.ToList())
            {
                // An invocation fires once the clock is within a millisecond of its time, so it
                // can run up to 1 ms earlier than the delay Unity waits.
                if (!invokes.Contains(inv) || Time.time + 1e-3f < inv.at) continue;
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (inv.repeat >= 0) inv.at += Math.Max(inv.repeat, 1e-4f); else invokes.Remove(inv);
                CallMethod(inv.target, inv.method, null);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.Stop();
                try
                {
                    if (!c.Step()) coroutines.Remove(c);
                }
                catch (Exception e) { Debug.LogException(e); c.Stop(); coroutines.Remove(c); }
            }
            foreach (Object o in pendingDestroy.ToList()) Destroy(o, true);
            pendingDestroy.Clear();
            // A scene load requested during a frame happens at the end of that frame. With an
            // AsyncOperation, the first frame end only raises progress to 0.9. The load and Finish
            // come at the end of the next frame.
            if (pendingOperation != null && pendingOperation.progress < 0.9f) pendingOperation.progress = 0.9f;
            else if (pendingScene != null) LoadSceneNow(pendingScene);
            Release();
            Input.EndFrame();
        }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static bool IsBuiltIn(Type type)
        {
            return type.Assembly == typeof(Engine).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
        }

        // ---- life cycle -------------------------------------------------------------------------

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMethod(mb, "Awake", null, true);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMethod(mb, "OnEnable", null, true);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Wake(c);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Transform child in go.transform.children.ToList()) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.enabled && mb.awoken) CallMethod(mb, "OnDisable", null, true);
            foreach (Coroutine co in coroutines)
                if (co.owner.gameObject == go) co.Stop();
        }

        internal static void Enable(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken) CallMethod(mb, "OnEnable", null, true);
            else Wake(b);
        }

        internal static void Disable(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken) CallMethod(mb, "OnDisable", null, true);
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (obj == null) return;
            if (!now) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); return; }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
                DestroyTree(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.enabled && mb.gameObject.activeInHierarchy && mb.awoken) CallMethod(mb, "OnDisable", null, true);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken) CallMethod(mb, "OnDestroy", null, true);
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == (object)c);
            foreach (Coroutine co in coroutines) if (co.owner == (object)c) co.Stop();
        }

        // ---- calls by name, Invoke, coroutines ----------------------------------------------------

        internal static object CallMethod(MonoBehaviour target, string name, object arg, bool optional = false)
        {
            MethodInfo m = FindMethod(target.GetType(), name, arg != null);
            if (m == null)
            {
                if (!optional) Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + " that couldn't be called.");
                return null;
            }
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                return m.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? ps[0].DefaultValue });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>The method a call by name reaches, looked up once per type: the Update of every
        /// behaviour is called each frame.</summary>
        static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            if (methods.TryGetValue((type, name, hasArg), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length > 1 || (ps.Length == 1) != hasArg && !(ps.Length == 1 && ps[0].HasDefaultValue)) continue;
                    found = m;
                    break;
                }
            }
            return methods[(type, name, hasArg)] = found;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.target == (object)target && i.method == method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            try
            {
                if (!c.Step()) coroutines.Remove(c);
            }
            catch (Exception e) { Debug.LogException(e); coroutines.Remove(c); c.Stop(); }
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.Stop();
        }

        // ---- scenes -------------------------------------------------------------------------------

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
            if (!Running) LoadSceneNow(name);
        }

        /// <summary>Unloads what is not kept and loads Scenes/&lt;name&gt;.json at once.</summary>
        public static void LoadSceneNow(string name)
        {
            AsyncOperation operation = pendingOperation;
            pendingScene = null; pendingOperation = null;
            string path = System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".json");
            if (!System.IO.File.Exists(path))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                if (operation != null) operation.Finish();
                return;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keptOnLoad && o.placeholderOwner == null).ToList())
                Destroy(go, true);
            foreach (GameObject go in objects.Where(o => (object)o.placeholderOwner != null && o.placeholderOwner.destroyed).ToList())
                Destroy(go, true);
            SceneName = name;
            Time.LevelLoaded();
            List<GameObject> roots = Serializer.LoadScene(System.IO.File.ReadAllText(path));
            foreach (GameObject go in roots) if (!go.destroyed && go.activeSelf) Activate(go);
            if (operation != null) operation.Finish();
        }

        // ---- host input ---------------------------------------------------------------------------

        /// <summary>The live objects of the loaded scene and the kept ones, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return LiveObjects().ToList(); } }

        /// <summary>Finds a live object by name or path (a/b), active ones first.</summary>
        public static GameObject Find(string name)
        {
            IEnumerable<GameObject> named = LiveObjects().Where(o => o.name == name || PathOf(o).EndsWith("/" + name) || PathOf(o) == name);
            return named.OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        public static IReadOnlyList<Component> ComponentsOf(GameObject go) { return go.components.ToList(); }

        public static bool IsPlaceholder(GameObject go) { return go.placeholder; }

        public static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        /// <summary>Finds a component of the named type, on an active object first.</summary>
        public static MonoBehaviour FindBehaviour(string typeName)
        {
            return LiveObjects().OrderBy(o => o.activeInHierarchy ? 0 : 1)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .FirstOrDefault(c => c.GetType().Name == typeName && !c.destroyed);
        }

        /// <summary>A button press: calls the public method on the component, with an optional argument.</summary>
        public static void Call(MonoBehaviour target, string method, string argument)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1))
                .FirstOrDefault();
            if (m == null) throw new ArgumentException("No public method " + method + " on " + target.GetType().Name);
            object[] args = null;
            if (argument != null)
            {
                Type p = m.GetParameters()[0].ParameterType;
                object value;
                if (p == typeof(GameObject)) value = Find(argument);
                else if (typeof(Component).IsAssignableFrom(p)) value = Find(argument)?.GetComponent(p);
                else if (p.IsEnum) value = Enum.Parse(p, argument);
                else value = Convert.ChangeType(argument, p, System.Globalization.CultureInfo.InvariantCulture);
                if (value == null) throw new ArgumentException("No object " + argument);
                args = new[] { value };
            }
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static GameObject pressed;

        /// <summary>A tap on an object: OnMouseDown on its behaviours now; the button stays down
        /// through the next frame (Input.GetMouseButtonDown), and OnMouseUp follows at that frame's end.</summary>
        public static void Tap(GameObject go)
        {
            List<Collider2D> colliders = go.components.OfType<Collider2D>().ToList();
            if (colliders.Count > 0 && !colliders.Any(c => c.enabled)) { Debug.Log("(" + go.name + " can't be tapped now)"); return; }
            Release();
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.isActiveAndEnabled) CallMethod(mb, "OnMouseDown", null, true);
            pressed = go;
            Input.mouseDown = true;
        }

        static void Release()
        {
            GameObject go = pressed;
            pressed = null;
            if (go == null) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.isActiveAndEnabled) CallMethod(mb, "OnMouseUp", null, true);
        }

        /// <summary>Tells every behaviour that the application is paused or resumed.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList())
                if (!mb.destroyed) CallMethod(mb, "OnApplicationPause", paused, true);
        }
    }
}
