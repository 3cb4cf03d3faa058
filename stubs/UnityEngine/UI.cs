// Stand-in for the Unity engine's UI, events and event system: the components hold their state,
// a button's onClick is a UnityEvent that the host invokes; nothing draws.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
  public class Text : Behaviour { public string text = ""; }

  public class Image : Behaviour
  {
    public Sprite sprite;
    public Color color;
  }

  public class Button : Behaviour
  {
    public Events.UnityEvent onClick = new Events.UnityEvent();
    public bool interactable = true;
  }

  public class InputField : Behaviour { public string text = ""; }

  public class GridLayoutGroup : Behaviour
  {
    public Vector2 cellSize;
    public Vector2 spacing;
  }
}

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public class UnityEvent
  {
    readonly List<UnityAction> calls = new List<UnityAction>();
    public void AddListener(UnityAction call) => calls.Add(call);
    public void Invoke()
    {
      foreach (UnityAction call in calls.ToArray()) call();
    }

    // A listener on an object inside a cloned hierarchy follows the clone, as a saved listener does.
    internal UnityEvent Clone(Dictionary<Object, Object> map)
    {
      UnityEvent e = new UnityEvent();
      foreach (UnityAction call in calls)
      {
        e.calls.Add(call.Target is Object o && map.TryGetValue(o, out Object to)
          ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), to, call.Method) : call);
      }
      return e;
    }
  }
}

namespace UnityEngine.EventSystems
{
  public class EventSystem : Behaviour
  {
    public static EventSystem current;
    // Only called for touches, and the host's screen press is not one.
    public bool IsPointerOverGameObject(int pointerId) => false;
  }
}
