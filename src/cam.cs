/*
 * Camera shake: shake() jolts the local position by a random XY offset up to pow. It then eases
 * back, elastically over 0.4 seconds, to the position recorded in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class cam : MonoBehaviour
{
  public static cam instance;
  public Camera camera;
  Vector3 spos;
  // Use this for initialization
  void Awake()
  {
    instance = GetComponent<cam>();
    spos = transform.localPosition;
  }
  void Start()
  {
  }

  public void shake(float pow)
  {
    Vector2 vt_pow = Random.insideUnitCircle * pow;
    transform.localPosition += new Vector3(vt_pow.x, vt_pow.y, 0);
    iTween.MoveTo(gameObject, iTween.Hash("position", spos, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
  }
}
