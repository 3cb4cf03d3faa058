// Stand-in for the Unity engine's player loop and scene loading. The host side (Frame, input,
// scene and prefab registration) is for the example and the tests; nothing renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
  public static class EngineHost
  {
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static readonly List<Coroutine> coroutines = new List<Coroutine>();
    static readonly List<Object> toDestroy = new List<Object>();
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    static bool loading, prevHeld;
    internal static int frameCount;

    /// <summary>The screen is held while this is true.</summary>
    public static bool Held;
    /// <summary>The back key is pressed in the next frame.</summary>
    public static bool Escape;
    /// <summary>Set once the game has called Application.Quit.</summary>
    public static bool Quit;
    /// <summary>Exceptions that the scripts threw; the engine logs them and goes on.</summary>
    public static readonly List<Exception> Errors = new List<Exception>();

    internal static bool HeldDown => Held && !prevHeld;

    public static void RegisterScene(string name, Action build) => scenes[name] = build;
    public static void RegisterPrefab(string path, GameObject prefab) => prefabs[path] = prefab;

    /// <summary>A new object that stays outside the scene, as a prefab asset does.</summary>
    public static GameObject NewPrefab(string name) => new GameObject(name) { isAsset = true };

    /// <summary>Destroys every object, builds the named scene, then wakes it root by root.</summary>
    internal static void LoadScene(string name)
    {
      // Unlike Unity, the load happens at once rather than in the next frame, and every root goes,
      // so nothing survives the way DontDestroyOnLoad objects would.
      foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
      objects.Clear(); behaviours.Clear(); coroutines.Clear(); toDestroy.Clear(); prefabs.Clear();
      Physics.colliders.Clear(); Physics.bodies.Clear();
      loading = true;
      try { scenes[name](); }
      finally { loading = false; }
      foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Activated(g);
    }

    /// <summary>One frame: Starts, FixedUpdate and a physics step, Update, coroutines, destroys.</summary>
    public static void Frame()
    {
      frameCount++;
      // Each frame is one fixed step: deltaTime is fixedDeltaTime times timeScale and FixedUpdate
      // runs once per frame below, while Unity measures real frame time and may run FixedUpdate
      // zero or several times per frame.
      Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
      Time.time += Time.deltaTime;
      // Scripts that a Start creates start in the same pass.
      for (bool more = true; more;)
      {
        more = false;
        foreach (MonoBehaviour mb in behaviours.ToArray())
        {
          if (!Live(mb) || mb.started) continue;
          mb.started = more = true;
          if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
        }
      }
      if (Time.timeScale > 0)
      {
        foreach (MonoBehaviour mb in Running()) if (Live(mb)) Call(mb, "FixedUpdate");
        Physics.Step(Time.fixedDeltaTime);
      }
      // A script enabled during the pass waits for the next frame.
      foreach (MonoBehaviour mb in Running()) if (Live(mb)) Call(mb, "Update");
      foreach (Coroutine co in coroutines.ToArray())
      {
        if (co.done) continue;
        if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
        else if (Ready(co)) Step(co);
      }
      coroutines.RemoveAll(c => c.done);
      Object[] dead = toDestroy.ToArray();
      toDestroy.Clear();
      foreach (Object o in dead) DestroyNow(o);
      behaviours.RemoveAll(b => b.destroyed);
      Physics.colliders.RemoveAll(c => c.destroyed);
      Physics.bodies.RemoveAll(b => b.destroyed);
      prevHeld = Held;
      Escape = false;
    }

    /// <summary>The app goes to (true) or comes back from (false) the background.</summary>
    public static void Pause(bool paused) => SendAll("OnApplicationPause", paused);

    internal static void QuitGame()
    {
      SendAll("OnApplicationQuit", null);
      Quit = true;
    }

    static void SendAll(string message, object arg)
    {
      foreach (MonoBehaviour mb in behaviours.ToArray()) if (Live(mb)) Call(mb, message, arg);
    }

    static MonoBehaviour[] Running() => behaviours.Where(mb => Live(mb) && mb.started).ToArray();

    static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy;

    internal static Component Attach(GameObject go, Type type, bool wake)
    {
      Component c = (Component)Activator.CreateInstance(type, true);
      c.gameObject = go;
      go.components.Add(c);
      if (c is Collider col) Physics.colliders.Add(col);
      if (c is Rigidbody rb) Physics.bodies.Add(rb);
      if (c is MonoBehaviour mb)
      {
        behaviours.Add(mb);
        if (wake && !loading && go.activeInHierarchy) Wake(mb);
      }
      return c;
    }

    static void Wake(MonoBehaviour mb)
    {
      if (!mb.awoken)
      {
        mb.awoken = true;
        Call(mb, "Awake");
      }
      if (!mb.destroyed && !mb.enabledSent && mb.gameObject.activeInHierarchy)
      {
        mb.enabledSent = true;
        Call(mb, "OnEnable");
      }
    }

    internal static void Activated(GameObject go)
    {
      if (loading || !go.activeInHierarchy) return;
      foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
      {
        if (!go.activeInHierarchy) return;
        if (!mb.destroyed) Wake(mb);
      }
      foreach (Transform child in go.transform.children.ToArray()) Activated(child.gameObject);
    }

    internal static void Deactivated(GameObject go)
    {
      foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Disable(mb);
      foreach (Transform child in go.transform.children.ToArray())
      {
        if (child.gameObject.activeSelf) Deactivated(child.gameObject);
      }
    }

    static void Disable(MonoBehaviour mb)
    {
      foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
      if (!mb.enabledSent) return;
      mb.enabledSent = false;
      Call(mb, "OnDisable");
    }

    internal static void Destroy(Object obj)
    {
      if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
    }

    static void DestroyNow(Object obj)
    {
      if (obj == null) return;
      // A Transform stands for its GameObject, so destroying it destroys the whole object; Unity
      // refuses to destroy a Transform and logs an error.
      if (obj is Component c && !(obj is Transform))
      {
        if (c is MonoBehaviour mb) { Disable(mb); if (mb.awoken) Call(mb, "OnDestroy"); }
        c.destroyed = true;
        c.gameObject.components.Remove(c);
        return;
      }
      GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
      if (go.activeInHierarchy) Deactivated(go);
      go.transform._parent?.children.Remove(go.transform);
      MarkDestroyed(go);
    }

    static void MarkDestroyed(GameObject go)
    {
      go.destroyed = true;
      objects.Remove(go);
      foreach (Component c in go.components)
      {
        if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
        c.destroyed = true;
      }
      foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
    }

    /// <summary>Calls a message by name, private ones included, as the engine does.</summary>
    internal static object Call(Component target, string method, object arg = null)
    {
      if (target.destroyed) return null;
      Type type = target.GetType();
      if (!methods.TryGetValue((type, method), out MethodInfo m))
      {
        for (Type t = type; t != null && m == null; t = t.BaseType)
        {
          m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
            .Where(x => x.Name == method && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
        }
        methods[(type, method)] = m;
      }
      if (m == null) return null;
      try
      {
        return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
      }
      catch (TargetInvocationException e)
      {
        Report(e.InnerException);
        return null;
      }
    }

    static void Report(Exception e)
    {
      Errors.Add(e);
      Console.Error.WriteLine(e);
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
      Coroutine co = new Coroutine { owner = owner, routine = routine };
      Step(co);
      if (!co.done) coroutines.Add(co);
      return co;
    }

    static void Step(Coroutine co)
    {
      try
      {
        if (!co.routine.MoveNext()) { co.done = true; return; }
      }
      catch (Exception e)
      {
        Report(e);
        co.done = true;
        return;
      }
      co.frame = frameCount;
      if (co.routine.Current is WaitForSeconds w) co.until = Time.time + w.seconds;
    }

    static bool Ready(Coroutine co)
    {
      switch (co.routine.Current)
      {
        case WaitForSeconds _: return Time.time >= co.until - 1e-4f;
        case WaitForEndOfFrame _: return true;
        // Any other value, a yielded Coroutine included, resumes after one frame, whereas Unity
        // makes the caller wait until a yielded Coroutine finishes.
        default: return frameCount > co.frame;
      }
    }

    /// <summary>Clones a whole hierarchy with its serialized fields, then wakes it.</summary>
    internal static T Clone<T>(T original, Transform parent, bool world, Vector3 position, Quaternion rotation) where T : Object
    {
      GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
      Dictionary<Object, Object> map = new Dictionary<Object, Object>();
      GameObject copy = CopyTree(src, map);
      copy.name = src.name + "(Clone)";
      foreach (KeyValuePair<Object, Object> pair in map.ToArray())
      {
        if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
      }
      copy.transform.SetParent(parent, false);
      if (world)
      {
        copy.transform.position = position;
        copy.transform.rotation = rotation;
      }
      Activated(copy);
      return (T)map[original];
    }

    static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
    {
      GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
      go.tag = src.tag;
      go.layer = src.layer;
      go.SetActive(src.activeSelf);
      map[src] = go;
      map[src.transform] = go.transform;
      foreach (Component c in src.components)
      {
        if (!(c is Transform) && !c.destroyed) map[c] = Attach(go, c.GetType(), false);
      }
      foreach (Transform child in src.transform.children) CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
      return go;
    }

    // Copies what the engine serializes: public or [SerializeField] fields of plain values, object
    // references, events, and arrays or lists of those. References inside the clone are remapped.
    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
    {
      for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
      {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          // NonSerialized is not checked, so a public field marked with it is still copied, though
          // Unity skips it; a field of a custom Serializable class type is skipped and keeps the
          // clone's own value, where Unity copies it deeply.
          if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serialized(f.FieldType, true)) continue;
          f.SetValue(to, CopyValue(f.GetValue(from), map));
        }
      }
    }

    /// <summary>
    /// Any struct counts, Serializable or not, but among events only the exact UnityEvent type, so
    /// fields of UnityEvent subclasses or UnityEvent&lt;T&gt; types are not copied, unlike Unity.
    /// </summary>
    static bool Serialized(Type t, bool outer) =>
      t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(UnityEvent)
      || outer && t.IsArray && Serialized(t.GetElementType(), false)
      || outer && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0], false);

    static object CopyValue(object v, Dictionary<Object, Object> map)
    {
      switch (v)
      {
        case Object o:
          return map.TryGetValue(o, out Object m) ? m : o;
        case UnityEvent e:
          return e.Clone(map);
        case Array a:
          Array b = (Array)a.Clone();
          for (int i = 0; i < b.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
          return b;
        case IList list:
          IList copy = (IList)Activator.CreateInstance(v.GetType());
          foreach (object x in list) copy.Add(CopyValue(x, map));
          return copy;
        default:
          return v;
      }
    }
  }
}
