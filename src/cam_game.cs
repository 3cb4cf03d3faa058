/*
 * Follows the target at the offset taken in Start, and spins the camera in the gameOver and clear
 * states. The state setter resets or animates two child transforms, tr_dir for angle and tr_dist
 * for distance.
 */
using UnityEngine;

public class cam_game : MonoBehaviour
{
  public static cam_game instance;
  public Transform tr_dir, tr_dist;
  public enum en_state { basic, gameOver,clear}
  public Transform target;
  Vector3 rpos;
  Vector3 srot;
  en_state _st_state;
  public en_state st_state
  {
    set
    {
      // Acts only on a real change. Because the field starts as basic, setting basic first does
      // nothing. Any running tween on tr_dist is stopped.
      if (_st_state != value)
      {
        _st_state = value;
        iTween.Stop(tr_dist.gameObject);
        switch (value)
        {
          case en_state.basic:
            tr_dir.localEulerAngles = dir_srot;
            tr_dist.localPosition = dist_spos;
            break;
          case en_state.gameOver:
            break;
          case en_state.clear:
            tr_dir.eulerAngles = new Vector3(40, 0, 0);
            tr_dist.localPosition = new Vector3(dist_spos.x, dist_spos.y, -6);
            // Moves the camera between local z of -6 and -25 every 7 seconds, back and forth,
            // while the state stays clear.
            iTween.MoveTo(tr_dist.gameObject, iTween.Hash("z", -25f, "time", 7f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
            break;
        }
      }
    }
    get
    {
      return _st_state;
    }
  }
  void Awake()
  {
    instance = GetComponent<cam_game>();
  }
  // Use this for initialization
  void Start()
  {
    // The offset is held fixed, so the camera moves with the target but never turns with it.
    rpos = transform.position - target.position;
    srot = transform.eulerAngles;
    dir_srot = tr_dir.localEulerAngles;
    dist_spos = tr_dist.localPosition;
  }

  // Update is called once per frame
  Vector3 dir_srot,dist_spos;
  void Update()
  {
    transform.position = new Vector3(target.position.x, target.position.y, target.position.z) + rpos;
    switch (st_state)
    {
      case en_state.basic:

        break;
      case en_state.gameOver:
        transform.Rotate(-30 * Time.deltaTime, 30 * Time.deltaTime, 0);
        break;
      case en_state.clear:
        transform.Rotate(0, 30 * Time.deltaTime, 0);
        break;
    }
  }
  /// <summary>
  /// Restoring the state alone leaves the spun rotation, so the rotation saved in Start is
  /// reapplied.
  /// </summary>
  public void reset()
  {
    st_state = en_state.basic;
    transform.eulerAngles = srot;
  }
}
