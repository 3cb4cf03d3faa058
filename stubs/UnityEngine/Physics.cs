// Stand-in for the Unity engine's physics: plain axis-aligned boxes (from each collider's world
// position and absolute lossy scale), gravity, forces, push-out and enter messages, raycasts.
using System.Collections.Generic;

namespace UnityEngine
{
  public class Collider : Component
  {
    public bool isTrigger;

    /// <summary>
    /// Every collider here is an axis-aligned box that ignores rotation and any size or center
    /// setting, unlike Unity, where a collider turns with its object and a box collider uses its
    /// own size and center.
    /// </summary>
    internal void Box(out Vector3 min, out Vector3 max)
    {
      Vector3 c = transform.position, s = transform.lossyScale;
      Vector3 e = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) / 2;
      min = c - e;
      max = c + e;
    }
  }
  public class BoxCollider : Collider { }
  /// <summary>
  /// Sphere and mesh colliders add nothing, so they collide and take raycasts as boxes, unlike
  /// Unity, where a sphere collider is round and a mesh collider follows its mesh.
  /// </summary>
  public class SphereCollider : Collider { }
  public class MeshCollider : Collider { }

  public class Rigidbody : Component
  {
    public Vector3 velocity;
    public Vector3 angularVelocity;
    public bool useGravity = true;
    public bool isKinematic;
    public float maxAngularVelocity = 7f;
    internal HashSet<Collider> touching = new HashSet<Collider>();

    // Mass 1: a force acts over one fixed step, a torque likewise.
    public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    public void AddTorque(Vector3 torque)
    {
      angularVelocity += torque * Time.fixedDeltaTime;
      if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
    }
    public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));
  }

  public struct ContactPoint { public Vector3 point; }

  public class Collision
  {
    public Collider collider;
    public GameObject gameObject => collider.gameObject;
    public Transform transform => collider.transform;
    public ContactPoint[] contacts;
  }

  public struct RaycastHit
  {
    public Vector3 point;
    public float distance;
    public Collider collider;
    public Transform transform => collider.transform;
  }

  public static class Physics
  {
    internal static readonly List<Collider> colliders = new List<Collider>();
    internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
    const float touch = 1e-3f;

    internal static void Step(float dt)
    {
      foreach (Rigidbody rb in bodies.ToArray())
      {
        if (rb.destroyed || !rb.gameObject.activeInHierarchy) continue;
        Transform tr = rb.transform;
        float w = rb.angularVelocity.magnitude;
        if (w > 0) tr.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * tr.rotation;
        if (rb.isKinematic) continue;
        // Gravity is fixed here with no Physics.gravity to set, unlike Unity, where that setting
        // starts at this value and can be changed.
        if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * dt;
        // The engine's default angular drag.
        rb.angularVelocity = rb.angularVelocity * (1 - 0.05f * dt);
        tr.position += rb.velocity * dt;
        Collide(rb);
      }
    }

    static void Collide(Rigidbody rb)
    {
      Collider own = rb.GetComponent<Collider>();
      if (own == null) return;
      HashSet<Collider> now = new HashSet<Collider>();
      foreach (Collider c in colliders.ToArray())
      {
        if (c == own || c.destroyed || !c.gameObject.activeInHierarchy || Within(c.transform, rb.transform)) continue;
        own.Box(out Vector3 amin, out Vector3 amax);
        c.Box(out Vector3 bmin, out Vector3 bmax);
        int axis = 0;
        float pen = float.MaxValue;
        Vector3 point = Vector3.zero;
        for (int i = 0; i < 3; i++)
        {
          float p = Mathf.Min(amax[i] - bmin[i], bmax[i] - amin[i]);
          if (p < pen) { pen = p; axis = i; }
          point[i] = (Mathf.Max(amin[i], bmin[i]) + Mathf.Min(amax[i], bmax[i])) / 2;
        }
        if (pen < -touch) continue;
        now.Add(c);
        bool trigger = own.isTrigger || c.isTrigger;
        if (!trigger && pen > 0)
        {
          float sign = (amin[axis] + amax[axis]) >= (bmin[axis] + bmax[axis]) ? 1 : -1;
          Vector3 push = Vector3.zero;
          push[axis] = pen * sign;
          rb.transform.position += push;
          Vector3 v = rb.velocity;
          if (v[axis] * sign < 0) { v[axis] = 0; rb.velocity = v; }
        }
        if (rb.touching.Contains(c)) continue;
        if (trigger)
        {
          own.gameObject.SendMessage("OnTriggerEnter", c);
          c.gameObject.SendMessage("OnTriggerEnter", own);
        }
        else
        {
          ContactPoint[] contacts = { new ContactPoint { point = point } };
          own.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = c, contacts = contacts });
          c.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = own, contacts = contacts });
        }
      }
      rb.touching = now;
    }

    static bool Within(Transform t, Transform root)
    {
      for (; t != null; t = t.parent) if (t == root) return true;
      return false;
    }

    /// <summary>The nearest box on the masked layers along the ray, skipping boxes that hold the origin.</summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
      hitInfo = default;
      Vector3 d = direction.normalized;
      float best = float.MaxValue;
      foreach (Collider c in colliders)
      {
        if (c.destroyed || !c.gameObject.activeInHierarchy || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
        c.Box(out Vector3 min, out Vector3 max);
        float t0 = float.MinValue, t1 = float.MaxValue;
        bool inside = true, miss = false;
        for (int i = 0; i < 3 && !miss; i++)
        {
          inside &= origin[i] > min[i] && origin[i] < max[i];
          if (Mathf.Abs(d[i]) < 1e-8f)
          {
            miss = origin[i] < min[i] || origin[i] > max[i];
            continue;
          }
          float a = (min[i] - origin[i]) / d[i], b = (max[i] - origin[i]) / d[i];
          t0 = Mathf.Max(t0, Mathf.Min(a, b));
          t1 = Mathf.Min(t1, Mathf.Max(a, b));
        }
        if (miss || inside || t0 > t1 || t1 < 0) continue;
        float t = Mathf.Max(t0, 0);
        if (t > maxDistance || t >= best) continue;
        best = t;
        hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
      }
      return best < float.MaxValue;
    }
  }
}
