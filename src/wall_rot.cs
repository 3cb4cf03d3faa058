/*
 * Sets the rigidbody's spin about y each physics step to yspeed times 60 times the fixed step: 10
 * at a 0.02 s step gives 12. The spin reverses when the world x scale is negative.
 */
using UnityEngine;

public class wall_rot : MonoBehaviour
{
  public Rigidbody rigid;

  public float yspeed = 10f;

  void FixedUpdate ()
  {
    rigid.angularVelocity = new Vector3(0, yspeed * (transform.lossyScale.x >= 0f ? 1f : -1f) * 60f * Time.fixedDeltaTime, 0);
  }
}
