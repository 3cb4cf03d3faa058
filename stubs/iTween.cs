// Stand-in for the iTween tweening plug-in: a small working MoveTo (position or x/y/z, time,
// easetype, looptype pingPong, islocal) run by a component on the moved object, and Stop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
  public enum EaseType { easeOutElastic, easeInOutCubic }
  public enum LoopType { none, pingPong }

  Vector3 from, to;
  float time = 1f, elapsed;
  EaseType ease;
  LoopType loop;
  bool islocal, stopped;

  public static Hashtable Hash(params object[] args)
  {
    Hashtable h = new Hashtable();
    for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
    return h;
  }

  /// <summary>A new move replaces the one that runs on the object.</summary>
  public static void MoveTo(GameObject target, Hashtable args)
  {
    Stop(target);
    iTween tw = target.AddComponent<iTween>();
    tw.islocal = args["islocal"] is bool b && b;
    tw.from = tw.islocal ? target.transform.localPosition : target.transform.position;
    tw.to = args["position"] is Vector3 p ? p : tw.from;
    if (args.ContainsKey("x")) tw.to.x = Convert.ToSingle(args["x"]);
    if (args.ContainsKey("y")) tw.to.y = Convert.ToSingle(args["y"]);
    if (args.ContainsKey("z")) tw.to.z = Convert.ToSingle(args["z"]);
    if (args.ContainsKey("time")) tw.time = Convert.ToSingle(args["time"]);
    if (args["easetype"] is EaseType e) tw.ease = e;
    if (args["looptype"] is LoopType l) tw.loop = l;
  }

  public static void Stop(GameObject target)
  {
    foreach (iTween tw in target.GetComponents<iTween>())
    {
      tw.stopped = true;
      Destroy(tw);
    }
  }

  void Update()
  {
    if (stopped) return;
    elapsed += Time.deltaTime;
    float t = elapsed / time;
    if (loop == LoopType.pingPong)
    {
      int leg = (int)t;
      t -= leg;
      if (leg % 2 == 1) t = 1 - t;
    }
    else if (t >= 1)
    {
      t = 1;
      stopped = true;
      Destroy(this);
    }
    Vector3 v = from + (to - from) * Ease(t);
    if (islocal) transform.localPosition = v;
    else transform.position = v;
  }

  float Ease(float t)
  {
    if (ease == EaseType.easeInOutCubic)
    {
      return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
    }
    if (t <= 0 || t >= 1) return t;
    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
  }
}

/// <summary>Stand-in for iTween's animation component: iTweenStart plays the move set on it.</summary>
public class iTweenAnimation : MonoBehaviour
{
  /// <summary>How far the object moves, from where it stands when the move starts.</summary>
  public Vector3 moveBy;
  public float time = 1f;
  public iTween.LoopType loopType = iTween.LoopType.pingPong;

  public void iTweenStart()
  {
    iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + moveBy, "time", time,
      "looptype", loopType, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
  }
}
