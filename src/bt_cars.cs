/*
 * Shows gbj_notice only when skin_manager reports a skin that can be unlocked. The check runs once
 * one frame after start, then again on each later enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bt_cars : MonoBehaviour {

  public static bt_cars instance;
  public GameObject gbj_notice;

  void Awake()
  {
    instance = GetComponent<bt_cars>();
    gbj_notice.SetActive(false);
  }

  private bool first = true;
  void OnEnable()
  {
    // The first enable comes before Start, and Start does this check itself after waiting a frame.
    if(first)
    {
      first = false;
    }
    else
    {
      check();
    }
  }

  IEnumerator Start()
  {
    yield return null;
    // Waiting one frame lets other objects' Start methods, such as skin_manager's timeSkinNum
    // lookup, run before the check.
    check();
  }

  public void check()
  {
    gbj_notice.SetActive(skin_manager.instance.canUnlockSkin());
  }
}
