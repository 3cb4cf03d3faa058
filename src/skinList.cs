/*
 * One row of the car list, bound by setup to skin row n of skin_manager.ar_skin. check maps the
 * saved PlayerPrefs value "skin_"+code (0 locked, 1 unlocked but not taken, 2 owned) to which
 * badges, veil and 3D model show, and promotes 0 to 1 or 2 once the skin's condition is met.
 * OnClick selects an owned car, claims a stage car, or starts a rewarded ad for the timed car.
 * setup must run before check, OnClick or Update, since they use code, n and stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class skinList : MonoBehaviour
{
  public GameObject gbj_own;
  public GameObject gbj_unlock;
  public GameObject gbj_unlockTime;
  public GameObject gbj_stage;
  public GameObject gbj_time;
  public GameObject gbj_veil;

  public Text tx_stage;
  public Text tx_time;

  public enum en_state {own, unlock, hide};
  public enum en_type {begin, stage, time};

  /// <summary>
  /// st_state stays hide until check reaches case 1 or 2, and OnClick does nothing while it is
  /// hide.
  /// </summary>
  public en_state st_state = en_state.hide;
  private en_type _st_type;

  private int n;
  public en_type st_type
  {
    set
    {
      _st_type = value;
    }
    get
    {
      return _st_type;
    }
  }

  private string code;
  private int stage;

  public GameObject gbj_3d;

  public void setup(int _n)
  {
    n = _n;
    code = skin_manager.ar_skin[n]["code"].ToString();
    // b is a car owned from the start, s needs the stage given by prodValue, and t is the timed
    // car; any other value leaves st_type at its default, begin.
    switch(skin_manager.ar_skin[n]["prodType"].ToString())
    {
      case "b":
      {
        st_type=en_type.begin;
      }break;
      case "s":
      {
        st_type=en_type.stage;
        stage = int.Parse(skin_manager.ar_skin[n]["prodValue"].ToString());
        tx_stage.text=stage.ToString();
      }break;
      case "t":
      {
        st_type=en_type.time;
      }break;
    }
  }

  public void check()
  {
    switch(PlayerPrefs.GetInt("skin_"+code, 0))
    {
      case 0:
      {
        gbj_veil.SetActive(true);
        gbj_3d.SetActive(false);
        // Each promotion writes the new value and recurses once; the second call lands in case 1
        // or 2, so the recursion stops there.
        switch(st_type)
        {
          case en_type.begin:
          {
            PlayerPrefs.SetInt("skin_"+code, 2);
            check();
          }break;
          case en_type.stage:
          {
            // A stage car unlocks once bestStage passes its stage: a stage-15 car unlocks when
            // bestStage reaches 16.
            if(game.instance.bestStage>stage)
            {
              PlayerPrefs.SetInt("skin_"+code, 1);
              check();
            }
            else
            {
              gbj_own.SetActive(false);
              gbj_unlock.SetActive(false);
              gbj_unlockTime.SetActive(false);
              gbj_stage.SetActive(true);
              gbj_time.SetActive(false);
            }
          }break;
          case en_type.time:
          {
            // Only the car at skin_manager.timeSkinNum can unlock, and only after its countdown
            // reaches zero; other timed cars keep showing the time badge.
            if(n==skin_manager.instance.timeSkinNum && skin_manager.instance.leftTime<=System.TimeSpan.Zero)
            {
              PlayerPrefs.SetInt("skin_"+code, 1);
              check();
            }
            else
            {
              gbj_own.SetActive(false);
              gbj_unlock.SetActive(false);
              gbj_unlockTime.SetActive(false);
              gbj_stage.SetActive(false);
              gbj_time.SetActive(true);
            }
          }break;
        }
      }break;
      case 1:
      {
        gbj_veil.SetActive(true);
        gbj_3d.SetActive(false);
        st_state = en_state.unlock;
        gbj_own.SetActive(false);
        switch(st_type)
        {
          case en_type.stage:
          {
            gbj_unlock.SetActive(true);
            gbj_unlockTime.SetActive(false);
          }break;
          case en_type.time:
          {
            gbj_unlockTime.SetActive(true);
            gbj_unlock.SetActive(false);
          }break;
        }
        gbj_stage.SetActive(false);
        gbj_time.SetActive(false);
      }break;
      case 2:
      {
        gbj_veil.SetActive(false);
        gbj_3d.SetActive(true);
        st_state = en_state.own;
        gbj_own.SetActive(true);
        gbj_unlock.SetActive(false);
        gbj_unlockTime.SetActive(false);
        gbj_stage.SetActive(false);
        gbj_time.SetActive(false);
      }break;
    }
  }

  public void OnClick()
  {
    switch(st_state)
    {
      case en_state.own:
      {
        sound_manager.ar_instance[0].playOneShot("select");
        hero.instance.setSkin(n);
        ui_manager.close("main/cars");
      }break;
      case en_state.unlock:
      {
        // A stage car is claimed here directly, while a timed car goes through the rewarded ad
        // instead.
        switch(st_type)
        {
          case en_type.stage:
          {
            PlayerPrefs.SetInt("skin_"+code, 2);
            ui_cars.instance.checkAllSkinList();
            sound_manager.ar_instance[0].playOneShot("new");
          }break;
          case en_type.time:
          {
            ads_manager.showReward(ads_manager.rewardType.car);
          }break;
        }
      }break;
    }
  }

  void Update()
  {
    // Only the current timed car refreshes each frame. It writes the countdown as hh:mm:ss (5 h 3
    // min 9 s shows 05:03:09) and rechecks, so it unlocks as soon as the time runs out.
    if(n==skin_manager.instance.timeSkinNum)
    {
      tx_time.text = skin_manager.instance.leftTime.Hours.ToString("00") +":"
                    +skin_manager.instance.leftTime.Minutes.ToString("00") +":"
                    +skin_manager.instance.leftTime.Seconds.ToString("00");
      check();
    }
  }
}
