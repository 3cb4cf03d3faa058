/*
 * At start, hides this object when ads_manager.instance.bl_ads is false.
 */
using UnityEngine;

  public class bt_noAds : MonoBehaviour
  {
    void Start()
    {
      check();
    }

    public void check()
    {
      if (!ads_manager.instance.bl_ads)
      {
        gameObject.SetActive(false);
      }
    }
  }
