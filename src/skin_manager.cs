/*
 * Loads the skin table from the "skin" CSV into ar_skin and dic_skin and tracks one timed car.
 * timeSkinNum is the first time-type skin not yet owned, and its unlock countdown runs 24 hours
 * from lastSkinTime, which is kept in PlayerPrefs. canUnlockSkin drives the notice badge, and
 * rewardTimeSkin grants the timed car and restarts the clock for the next one.
 */
using System.Collections.Generic;
using UnityEngine;

public class skin_manager : MonoBehaviour
{
  public static skin_manager instance;

  public static List<Dictionary<string, object>> ar_skin;
  public static Dictionary<string, Dictionary<string, object>> dic_skin;
  public static List<string> ar_lockItem;

  System.TimeSpan timeSkinDuration = new System.TimeSpan(24, 0, 0);
  [HideInInspector]
  public int timeSkinNum = -1;

  void Awake()
  {
    instance = GetComponent<skin_manager>();

    ar_skin = CSVReader.Read("skin");

    // n only advances when a row is kept, so runs of consecutive empty-code rows are all removed.
    for (int n = 0; n < ar_skin.Count; )
    {
      if (ar_skin[n]["code"].ToString() == string.Empty)
      {
        ar_skin.RemoveAt(n);
      }
      else
      {
        n++;
      }
    }

    dic_skin = new Dictionary<string, Dictionary<string, object>>();
    for (int n = 0; n < ar_skin.Count; n++)
    {
      // Dictionary.Add throws if two rows share a code.
      dic_skin.Add(ar_skin[n]["code"].ToString(), ar_skin[n]);
    }
  }

  // Use this for initialization
  void Start()
  {
    checkTimeSkinNum();
  }

  public void resetTimeSkin()
  {
    lastSkinTime = System.DateTime.Now;
    checkTimeSkinNum();
  }

  public void checkTimeSkinNum()
  {
    // Owned means a saved value of 2; if every time skin is owned, timeSkinNum keeps its previous
    // value.
    for (int n = 0; n < ar_skin.Count; n++)
    {
      if (ar_skin[n]["prodType"].ToString() != "t")
      {
        continue;
      }
      if (PlayerPrefs.GetInt("skin_" + ar_skin[n]["code"].ToString(), 0) <= 1)
      {
        timeSkinNum = n;
        break;
      }
    }
  }

  public bool canUnlockSkin()
  {
    bool bl = false;
    // A stage skin counts once bestStage passes its prodValue while it is not owned, even if its
    // list row has not yet promoted it to 1.
    for (int n = 0; n < ar_skin.Count; n++)
    {
      switch (ar_skin[n]["prodType"].ToString())
      {
        case "s": break;
        default: continue;
      }
      int prodValue = int.Parse(ar_skin[n]["prodValue"].ToString());
      if (game.instance.bestStage > prodValue && PlayerPrefs.GetInt("skin_" + ar_skin[n]["code"].ToString(), 0) <= 1)
      {
        bl = true;
      }
      else
      {
        continue;
      }
    }
    if (timeSkinNum >= 0 && leftTime <= System.TimeSpan.Zero && PlayerPrefs.GetInt("skin_" + ar_skin[timeSkinNum]["code"].ToString(), 0) <= 1)
    {
      bl = true;
    }
    return bl;
  }

  public void rewardTimeSkin()
  {
    sound_manager.ar_instance[0].playOneShot("new");
    checkTimeSkinNum();
    // The first checkTimeSkinNum makes sure the car granted is the current timed car. After it is
    // marked owned, resetTimeSkin restarts the 24-hour clock and moves timeSkinNum to the next
    // unowned timed car.
    PlayerPrefs.SetInt("skin_" + ar_skin[timeSkinNum]["code"].ToString(), 2);
    checkTimeSkinNum();
    resetTimeSkin();
    ui_cars.instance.checkAllSkinList();
  }

  public System.DateTime lastSkinTime
  {
    get
    {
      if (!PlayerPrefs.HasKey("lastSkinTime"))
      {
        // The first read stores the current time, so the countdown starts the first time it is
        // asked for.
        PlayerPrefs.SetString("lastSkinTime", System.DateTime.Now.Ticks.ToString());
      }
      return new System.DateTime(System.Convert.ToInt64(PlayerPrefs.GetString("lastSkinTime", System.DateTime.Now.Ticks.ToString())), System.DateTimeKind.Local);
    }
    set
    {
      PlayerPrefs.SetString("lastSkinTime", value.Ticks.ToString());
    }
  }

  public System.TimeSpan leftTime
  {
    get
    {
      // With the last time at 10:00 and now 16:30 the same day, 17:30 is left; the value goes
      // negative once more than 24 hours have passed.
      return timeSkinDuration - (System.DateTime.Now - lastSkinTime);
    }
  }
}
