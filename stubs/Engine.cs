// Stand-in for the engine's UnityEngine API: the object model, the life cycle of scripts and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine;

/// <summary>Base of engine objects; once destroyed it compares equal to null.</summary>
public class Object
{
    static int lastId;
    internal int id = ++lastId;
    internal bool destroyed, awoken, on;
    string objectName = "";

    public string name
    {
        get => this is Component c ? c.gameObject.name : objectName;
        set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
    }

    static bool Alive(Object o) => !(o is null) && !o.destroyed;
    public static implicit operator bool(Object o) => Alive(o);
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => ReferenceEquals(this, other) || other == null && destroyed;
    public override int GetHashCode() => id;
    public override string ToString() => name + " (" + GetType().Name + ")";

    public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
    /// <summary>
    /// Only a GameObject can be copied here; anything else throws ArgumentException, whereas Unity
    /// also accepts a component and returns the copied component. The copy is memberwise, so fields
    /// that refer to objects inside the cloned tree still point at the originals, which Unity
    /// redirects to the copies.
    /// </summary>
    public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);
    public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>(false).FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find<T>(false);

    /// <summary>Keeps the root GameObject of the target across scene loads.</summary>
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject g = target as GameObject ?? (target as Component)?.go;
        // This stub keeps the whole tree of the target's root. Unity keeps only a root GameObject
        // or a component on one, and for a child it warns and does nothing.
        if (!(g is null)) g.transform.Root.go.keep = true;
    }

    internal Object Copy()
    {
        var o = (Object)MemberwiseClone();
        o.id = ++lastId;
        o.destroyed = o.awoken = o.on = false;
        return o;
    }
}

/// <summary>A scene object: a named, tagged holder of components, always with a Transform.</summary>
public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool self = true, keep, asset;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { go = this, awoken = true };
        components.Add(transform);
        Engine.objects.Add(this);
    }

    public string tag { get; set; } = "Untagged";
    public Transform transform { get; }
    public bool activeSelf => self;
    public bool activeInHierarchy => self && !destroyed && (transform.parentT is null ? !asset : transform.parentT.go.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (self != value) { self = value; Engine.Sync(this); }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type componentType)
    {
        foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (Type t in r.types)
                if (!components.Any(t.IsInstanceOfType)) AddComponent(t);
        var added = (Component)Activator.CreateInstance(componentType, true);
        added.go = this;
        components.Add(added);
        Engine.Refresh(added);
        return added;
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    /// <summary>
    /// Here any tag name works, and a tag no object carries gives an empty array, unlike Unity,
    /// which throws for a tag that is not defined.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
}

/// <summary>Base of everything attached to a GameObject.</summary>
public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
}

/// <summary>A component that can be enabled and disabled.</summary>
public class Behaviour : Component
{
    bool isEnabled = true;
    public bool enabled
    {
        get => isEnabled;
        set { if (isEnabled != value) { isEnabled = value; Engine.Refresh(this); } }
    }
}

/// <summary>Base of scripts: receives the life cycle messages, runs Invokes and coroutines.</summary>
public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    public Coroutine StartCoroutine(string methodName)
    {
        MethodInfo m = Engine.Method(GetType(), methodName, 0);
        if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            return Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, m));
        Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
        return null;
    }
    public void StopAllCoroutines() => Engine.StopRoutines(c => ReferenceEquals(c.owner, this));
}

/// <summary>A data object outside the scene; live from CreateInstance until destroyed.</summary>
public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Activator.CreateInstance(type, true);
        Engine.scriptables.Add(so);
        so.awoken = true;
        Engine.Send(so, "Awake");
        so.on = true;
        Engine.Send(so, "OnEnable");
        return so;
    }
}

/// <summary>A running coroutine.</summary>
public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal int frame;
}

/// <summary>Yielded by a coroutine: resume in the next frame.</summary>
public sealed class WaitForEndOfFrame { }

/// <summary>Frame time, advanced by Engine.RunFrame.</summary>
public static class Time
{
    public static float time => (float)Engine.now;
    public static float deltaTime { get; internal set; }
    public static int frameCount { get; internal set; }
}

/// <summary>
/// The host's part, not an engine API: runs frames, registers scene builders and resources, and
/// resets everything between tests.
/// </summary>
public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<ScriptableObject> scriptables = new();
    internal static readonly Dictionary<string, Object> resources = new();
    internal static string pendingScene, sceneName = "";
    internal static double now;
    static readonly Dictionary<string, Action> scenes = new();
    static readonly List<Coroutine> routines = new();
    static readonly List<(MonoBehaviour owner, MethodInfo method, double due)> timers = new();
    static readonly List<(Object obj, double due)> doomed = new();
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
    static Dictionary<(int, int), (Collider a, Collider b)> touching = new();
    static bool inFrame;
    const double Eps = 1e-6;
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>Set by Application.Quit.</summary>
    public static bool QuitRequested { get; internal set; }

    /// <summary>Runs one frame of the given length.</summary>
    public static void RunFrame(float deltaTime)
    {
        if (inFrame) throw new InvalidOperationException("RunFrame called inside a frame");
        inFrame = true;
        try
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour s in Scripts())
                if (!s.started && s.on) { s.started = true; Send(s, "Start"); }
            // Only Start and Update are sent by the frame loop; FixedUpdate and LateUpdate, which
            // Unity also calls each frame, never run here.
            foreach (MonoBehaviour s in Scripts())
                if (s.started && s.on) Send(s, "Update");
            foreach (Rigidbody r in Active<Rigidbody>()) r.transform.position += r.velocity * deltaTime;
            Triggers();
            PhotonNetwork.Serialize();
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && Time.frameCount >= c.frame) Step(c);
            routines.RemoveAll(c => c.done);
            foreach (var t in timers.Where(t => t.due <= now + Eps).OrderBy(t => t.due).ToList())
                if (timers.Remove(t) && !t.owner.destroyed) Call(t.owner, t.method);
            for (var due = Due(); due.Count > 0; due = Due())
                foreach (Object o in due) Kill(o);
            if (pendingScene != null) LoadScene();
            Input.EndFrame();
        }
        finally { inFrame = false; }
    }

    /// <summary>Registers the builder that SceneManager.LoadScene(name) runs.</summary>
    public static void RegisterScene(string name, Action build) => scenes[name] = build;

    /// <summary>Registers what Resources.Load(path) gives; a GameObject registered here leaves the scene, as an asset.</summary>
    public static void RegisterResource(string path, Object asset)
    {
        resources[path] = asset;
        if (asset is GameObject g) { g.transform.SetParent(null); g.asset = true; Sync(g); }
    }

    /// <summary>Destroys every object at once and clears all engine, input, ad and Photon state.</summary>
    public static void Reset()
    {
        PhotonNetwork.Leave();
        foreach (GameObject g in objects.ToArray()) if (g.transform.parentT is null) Kill(g);
        foreach (ScriptableObject s in scriptables.ToArray()) Kill(s);
        foreach (Object o in objects.SelectMany(g => g.components).Concat<Object>(objects).Concat(scriptables)) o.destroyed = true;
        objects.Clear(); scriptables.Clear(); routines.Clear(); timers.Clear(); doomed.Clear();
        touching.Clear(); scenes.Clear(); resources.Clear();
        pendingScene = null; sceneName = ""; now = 0; Time.deltaTime = 0; Time.frameCount = 0;
        QuitRequested = false;
        RenderSettings.fogEndDistance = 300f;
        PlayerPrefs.DeleteAll();
        Input.Clear();
        Advertisement.ResetAnswer();
    }

    static List<T> Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();
    internal static List<MonoBehaviour> Scripts() => Active<MonoBehaviour>();

    internal static T[] Find<T>(bool all) where T : Object =>
        objects.Where(g => all || g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g))
            .Concat(scriptables).OfType<T>().ToArray();

    // Messages: found by name and parameter count at any access level, the most derived first.
    internal static MethodInfo Method(Type type, string name, int argc)
    {
        if (!methods.TryGetValue((type, name, argc), out MethodInfo m))
        {
            for (Type k = type; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(Any).FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == argc);
            methods[(type, name, argc)] = m;
        }
        return m;
    }

    internal static object Call(object target, MethodInfo m, params object[] args) => m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

    internal static bool Send(object target, string name, params object[] args)
    {
        MethodInfo m = Method(target.GetType(), name, args.Length);
        if (m != null) Call(target, m, args);
        return m != null;
    }

    // Life cycle: brings a component's Awake and OnEnable/OnDisable in line with its state.
    internal static void Refresh(Component c)
    {
        if (c.destroyed) return;
        if (!c.awoken && c.go.activeInHierarchy) { c.awoken = true; Send(c, "Awake"); }
        bool want = c is Behaviour b && b.enabled && c.awoken && !c.destroyed && c.go.activeInHierarchy;
        if (want != c.on) { c.on = want; Send(c, want ? "OnEnable" : "OnDisable"); }
    }

    internal static void Sync(GameObject g)
    {
        if (!g.activeInHierarchy) StopRoutines(c => ReferenceEquals(c.owner.go, g));
        foreach (Component c in g.components.ToArray()) Refresh(c);
        foreach (Transform t in g.transform.children.ToArray()) Sync(t.go);
    }

    internal static void Destroy(Object obj, float t)
    {
        if (obj is Transform) Debug.LogError("Destroying a Transform is not allowed; destroy its GameObject");
        else if (obj) doomed.Add((obj, now + t));
    }

    static List<Object> Due()
    {
        var due = doomed.Where(d => d.due <= now + Eps).Select(d => d.obj).ToList();
        doomed.RemoveAll(d => d.due <= now + Eps);
        return due;
    }

    static void Kill(Object o)
    {
        if (o.destroyed) return;
        var parts = new List<Object> { o };
        if (o is GameObject root) { parts.Clear(); Collect(root, parts); }
        foreach (Object p in parts) if (p is GameObject g) StopRoutines(c => ReferenceEquals(c.owner.go, g));
        foreach (Object p in parts) if (p.on) { p.on = false; Send(p, "OnDisable"); }
        foreach (Object p in parts) if (p.awoken && !p.destroyed && !(p is GameObject)) Send(p, "OnDestroy");
        foreach (Object p in parts)
        {
            p.destroyed = true;
            p.on = false;
            timers.RemoveAll(t => ReferenceEquals(t.owner, p));
            StopRoutines(c => ReferenceEquals(c.owner, p));
        }
        if (o is GameObject r) { objects.RemoveAll(g => g.destroyed); r.transform.parentT?.children.Remove(r.transform); }
        if (o is Component k) k.go.components.Remove(k);
        if (o is ScriptableObject s) scriptables.Remove(s);
    }

    static void Collect(GameObject g, List<Object> parts)
    {
        parts.Add(g);
        parts.AddRange(g.components);
        foreach (Transform t in g.transform.children) Collect(t.go, parts);
    }

    static void LoadScene()
    {
        string name = pendingScene;
        pendingScene = null;
        if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
        foreach (GameObject g in objects.ToArray()) if (g.transform.parentT is null && !g.keep && !g.asset) Kill(g);
        sceneName = name;
        build();
        SceneManagement.SceneManager.Loaded(name);
    }

    // Invoke: the parameterless method of that name, also on inactive objects.
    internal static void Invoke(MonoBehaviour owner, string name, float time)
    {
        MethodInfo m = Method(owner.GetType(), name, 0);
        if (m != null) timers.Add((owner, m, now + time));
        else Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
    }

    // Coroutines: the first step runs inside StartCoroutine, then at most one step a frame.
    internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (!owner.go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = owner, routine = routine };
        routines.Add(c);
        Step(c);
        return c;
    }

    internal static void StopRoutines(Func<Coroutine, bool> which)
    {
        foreach (Coroutine c in routines) if (which(c)) c.done = true;
    }

    static void Step(Coroutine c)
    {
        try { if (!c.routine.MoveNext()) c.done = true; }
        catch { c.done = true; throw; }
        // Whatever the routine yields, including WaitForSeconds or WaitForEndOfFrame, it resumes
        // in the next frame. Unity waits out the given time, and resumes WaitForEndOfFrame later
        // in the same frame.
        c.frame = Time.frameCount + 1;
    }

    // Triggers: spheres of the colliders' radii; a pair needs at least one trigger.
    static void Triggers()
    {
        var cols = Active<Collider>();
        var before = touching;
        touching = new();
        for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider a = cols[i], b = cols[j];
                // Trigger messages need no Rigidbody here, while Unity sends them only when one
                // collider of the pair has one; OnTriggerStay is never sent.
                if (!ReferenceEquals(a.go, b.go) && (a.isTrigger || b.isTrigger)
                    && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    touching[a.id < b.id ? (a.id, b.id) : (b.id, a.id)] = (a, b);
            }
        foreach (var p in before.Where(p => !touching.ContainsKey(p.Key)).ToList()) Touch(p.Value, "OnTriggerExit");
        foreach (var p in touching.Where(p => !before.ContainsKey(p.Key)).ToList()) Touch(p.Value, "OnTriggerEnter");
    }

    static void Touch((Collider a, Collider b) pair, string message)
    {
        foreach (var (g, other) in new[] { (pair.a.go, pair.b), (pair.b.go, pair.a) })
            foreach (MonoBehaviour s in g.GetComponents<MonoBehaviour>())
                if (!s.destroyed) Send(s, message, other);
    }

    // Instantiate: a memberwise copy of the GameObject's tree and its components.
    internal static T Clone<T>(T original, Transform parent) where T : Object
    {
        GameObject src = original as GameObject ?? throw new ArgumentException("Instantiate copies a GameObject");
        GameObject copy = CopyTree(src);
        copy.name = src.name + "(Clone)";
        if (parent) copy.transform.Attach(parent);
        else { copy.transform.localPosition = src.transform.position; copy.transform.localRotation = src.transform.rotation; }
        copy.self = src.self;
        Sync(copy);
        return (T)(Object)copy;
    }

    static GameObject CopyTree(GameObject src)
    {
        var g = new GameObject(src.name) { tag = src.tag, self = false };
        g.transform.localPosition = src.transform.localPosition;
        g.transform.localRotation = src.transform.localRotation;
        foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
        {
            var k = (Component)c.Copy();
            k.go = g;
            if (k is MonoBehaviour s) s.started = false;
            g.components.Add(k);
        }
        foreach (Transform child in src.transform.children)
        {
            GameObject cg = CopyTree(child.go);
            cg.self = child.go.self;
            cg.transform.Attach(g.transform);
        }
        return g;
    }
}
