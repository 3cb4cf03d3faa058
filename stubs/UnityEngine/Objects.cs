// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform, coroutines): a plain replacement that really runs the scripts, see EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
  [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
  /// <summary>
  /// The required type is dropped and AddComponent adds nothing for it, unlike Unity, which adds
  /// the required component too.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

  public class Object
  {
    string _name = "";
    internal bool destroyed;
    public virtual string name { get { return _name; } set { _name = value; } }

    // A destroyed object compares equal to null, as in the engine.
    public static bool operator ==(Object a, Object b)
    {
      bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
      return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => o != null;

    public static void Destroy(Object obj) => EngineHost.Destroy(obj);

    public static T Instantiate<T>(T original) where T : Object => EngineHost.Clone(original, null, false, default, default);
    public static T Instantiate<T>(T original, Transform parent) where T : Object =>
      EngineHost.Clone(original, parent, false, default, default);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
      EngineHost.Clone(original, null, true, position, rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
      EngineHost.Clone(original, parent, true, position, rotation);

    public override string ToString() => name;
  }

  public sealed class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    internal bool isAsset;
    bool _activeSelf = true;
    public string tag = "Untagged";
    public int layer;
    public Transform transform { get; }

    public GameObject(string name) : this(name, new Type[0]) { }
    public GameObject(string name, params Type[] components)
    {
      this.name = name;
      // Only RectTransform in the list counts; other listed types are not added, though Unity adds
      // them.
      transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
      transform.gameObject = this;
      this.components.Add(transform);
      EngineHost.objects.Add(this);
    }

    public bool activeSelf => _activeSelf;
    public bool activeInHierarchy
    {
      get
      {
        if (!_activeSelf || destroyed) return false;
        Transform p = transform.parent;
        return p == null ? !isAsset : p.gameObject.activeInHierarchy;
      }
    }

    public void SetActive(bool value)
    {
      if (_activeSelf == value) return;
      bool was = activeInHierarchy;
      _activeSelf = value;
      if (!was && activeInHierarchy) EngineHost.Activated(this);
      else if (!value) EngineHost.Deactivated(this);
    }

    public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
    internal IEnumerable<T> GetComponents<T>() => components.OfType<T>().ToArray();

    public T AddComponent<T>() where T : Component => (T)EngineHost.Attach(this, typeof(T), true);

    public void SendMessage(string methodName) => SendMessage(methodName, null);
    /// <summary>
    /// A name no script answers is silently ignored, while Unity's default
    /// SendMessageOptions.RequireReceiver logs an error.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
      foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) EngineHost.Call(mb, methodName, value);
    }
    public void BroadcastMessage(string methodName)
    {
      SendMessage(methodName);
      for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.BroadcastMessage(methodName);
    }

    /// <summary>
    /// A tag that is not defined gives an empty array here; Unity throws a UnityException.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) =>
      EngineHost.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
  }

  /// <summary>
  /// No enabled property: a script stops only when deactivated or destroyed, unlike Unity's
  /// Behaviour.enabled.
  /// </summary>
  public class Behaviour : Component { }

  public class MonoBehaviour : Behaviour
  {
    internal bool awoken, enabledSent, started;
    /// <summary>
    /// Starts even on an inactive object; Unity refuses and logs an error.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
  }

  public class YieldInstruction { }
  public sealed class Coroutine : YieldInstruction
  {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal int frame;
    internal float until;
    internal bool done;
  }
  public sealed class WaitForSeconds : YieldInstruction
  {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }
  public sealed class WaitForEndOfFrame : YieldInstruction { }

  public class Transform : Component
  {
    internal Transform _parent;
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent { get { return _parent; } set { SetParent(value); } }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// A root gives 0 here, while Unity gives its index among the scene's root objects.
    /// </summary>
    public int GetSiblingIndex() => _parent == null ? 0 : _parent.children.IndexOf(this);

    public Transform Find(string path)
    {
      Transform t = this;
      foreach (string part in path.Split('/'))
      {
        t = t.children.FirstOrDefault(c => c.name == part);
        if (t == null) return null;
      }
      return t;
    }

    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
      Vector3 pos = position;
      Quaternion rot = rotation;
      bool was = gameObject.activeInHierarchy;
      _parent?.children.Remove(this);
      _parent = p;
      p?.children.Add(this);
      if (worldPositionStays) { position = pos; rotation = rot; }
      bool now = gameObject.activeInHierarchy;
      if (!was && now) EngineHost.Activated(gameObject);
      else if (was && !now) EngineHost.Deactivated(gameObject);
    }

    public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
    public Vector3 position
    {
      get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
      set
      {
        if (_parent == null) { localPosition = value; return; }
        Vector3 v = Quaternion.Inverse(_parent.rotation) * (value - _parent.position), s = _parent.lossyScale;
        localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
      }
    }
    public Quaternion rotation
    {
      get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
      set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
    }
    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
    public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
  }

  /// <summary>
  /// Plain independent fields with no anchors; in Unity sizeDelta and the two offsets change
  /// together.
  /// </summary>
  public class RectTransform : Transform
  {
    public Vector2 sizeDelta;
    public Vector2 offsetMin;
    public Vector2 offsetMax;
  }
}
