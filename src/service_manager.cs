/*
 * Wraps EasyMobile game services and purchase restoring. It shows a native alert for each restore
 * result, starts game services when the network is reachable, reports stage and time-race scores,
 * and opens leaderboard and achievement screens. instance and the event subscriptions are set in
 * Start and the subscriptions are removed in OnDestroy, so instance is not yet set during other
 * objects' Awake.
 */
using UnityEngine;
using EasyMobile;

public class service_manager : MonoBehaviour {

  public static service_manager instance;

  void Awake()
  {

  }

  void Start()
  {
    instance = GetComponent<service_manager>();

    InAppPurchasing.RestoreCompleted += InAppPurchasing_RestoreCompleted;
    InAppPurchasing.RestoreFailed += InAppPurchasing_RestoreFailed;

    GameServices.UserLoginSucceeded += inited_handler;
  }

  void OnDestroy()
  {
    InAppPurchasing.RestoreCompleted -= InAppPurchasing_RestoreCompleted;
    InAppPurchasing.RestoreFailed -= InAppPurchasing_RestoreFailed;
    GameServices.UserLoginSucceeded -= inited_handler;
  }

  void InAppPurchasing_RestoreCompleted()
  {
    Debug.Log("restore complete");
    NativeUI.Alert("Success", "Restore Success");
  }

  void InAppPurchasing_RestoreFailed()
  {
    Debug.Log("restore fail");
    NativeUI.Alert("Fail", "Restore Fail");
  }

  public void gs_init()
  {
    // Without a connection, only the localized error popup shows and GameServices.Init is not
    // called.
    if (Application.internetReachability == NetworkReachability.NotReachable)
    {
      pop_message.instance.open(localStr.getStr("error_network"));
    }
    else
    {
      GameServices.Init();
    }
  }

  public bool gs_isInited()
  {
    return GameServices.IsInitialized();
  }

  public void inited_handler()
  {

  }

  private string getLeaderBoardCode(int n)
  {
    string res = string.Empty;
    // Only 10, 20, 30, 40 and 50 map to leaderboard ids; any other n yields an empty string.
    switch (n)
    {
      case 10: res = "10"; break;
      case 20: res = "20"; break;
      case 30: res = "30"; break;
      case 40: res = "40"; break;
      case 50: res = "50"; break;
    }
    return res;
  }

  public void reportScore_timeRace(int n)
  {
    // Score reports are dropped silently until game services are initialized.
    if(!gs_isInited())
    {
      return;
    }
    // timeScore is scaled by 1000 and truncated, so 12.3456 reports 12345.
    long l_timeScore = (long)(game.instance.timeScore * 1000f);
    GameServices.ReportScore(l_timeScore, getLeaderBoardCode(n), null);
  }

  public void reportScore_clear()
  {
    if(!gs_isInited())
    {
      return;
    }
    // The cast to long happens before subtracting one, so a bestStage of 31 reports 30.
    long l_stage = (long)game.instance.bestStage - 1;
    GameServices.ReportScore(l_stage, "clear", null);
  }

  private void cb_reportScore(bool bl)
  {
    if(bl)
    {
      Debug.Log("## leaderboard report score success");
    }
    else
    {
      Debug.Log("## leaderboard report score fail");
    }
  }

  public void open_leaderboard_total()
  {
    // The open methods call gs_init when needed, then show the UI right away without checking
    // again whether initialization finished.
    if(!gs_isInited())
    {
      gs_init();
    }
    GameServices.ShowLeaderboardUI();
  }

  public void open_leaderboard_clear()
  {
    if(!gs_isInited())
    {
      gs_init();
    }
    GameServices.ShowLeaderboardUI("clear");
  }

  public void open_leaderboard_timeRace(int n)
  {
    if(!gs_isInited())
    {
      gs_init();
    }
    GameServices.ShowLeaderboardUI(getLeaderBoardCode(n));
  }

  public void open_native_leaderboard()
  {
    if(!gs_isInited())
    {
      gs_init();
    }
    GameServices.ShowLeaderboardUI();
  }

  public void open_native_achievement()
  {
    if(!gs_isInited())
    {
      gs_init();
    }
    GameServices.ShowAchievementsUI();
  }

  public void restorePurchases()
  {
    InAppPurchasing.RestorePurchases();
  }
}
