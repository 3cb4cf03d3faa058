/*
 * At start, attaches a rotate component to each wheel, with rot set to wheelSpeed on the x axis.
 */
using UnityEngine;

public class skin : MonoBehaviour
{
  public GameObject ef_tail;
  public Transform[] ar_wheel;

  public float boostAuraSize = 1f;
  public float wheelSpeed = 6f;

  void Start () {
    foreach(Transform tr in ar_wheel)
    {
      tr.gameObject.AddComponent<rotate>().rot=new Vector3(wheelSpeed,0,0);
    }
  }
}
