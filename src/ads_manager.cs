/*
 * Wraps EasyMobile advertising behind a static instance set in Awake. Ad events are subscribed in
 * Start and removed in OnDestroy. The ads-enabled flag is stored in PlayerPrefs, and a rewarded
 * ad's payout is chosen by the type recorded just before showing it.
 */
using UnityEngine;
using EasyMobile;
using GoogleMobileAds.Api.Mediation.AppLovin;
public class ads_manager : MonoBehaviour
{
  public static ads_manager instance;
  public bool bl_banner = true;
  public enum rewardType { none, revive, car}
  public static rewardType lastRewardType;

  /// <summary>
  /// Stored under the PlayerPrefs key "ads", and a missing key reads as enabled. Writes happen only
  /// on a change. Turning ads off while banners are in use also hides the banner.
  /// </summary>
  public bool bl_ads
  {
    set
    {
      if (value != bl_ads)
      { //값이 바뀜
        PlayerPrefs.SetInt("ads", value ? 1 : 0);
        if (!value && bl_banner)
        {
          Advertising.HideBannerAd();
        }
      }
    }
    get
    {
      return PlayerPrefs.GetInt("ads",1)==1;
    }
  }

  void Awake()
  {
    instance = GetComponent<ads_manager>();
  }

  // Use this for initialization
  void Start ()
  {
    AppLovin.Initialize();
    Advertising.RewardedAdCompleted += rewardAdmob;

    Advertising.InterstitialAdCompleted += screenComplete;

    if (bl_ads && bl_banner)
    {
      Advertising.ShowBannerAd(BannerAdPosition.Bottom);
    }
  }

  void OnDestroy()
  {
    Advertising.RewardedAdCompleted -= rewardAdmob;
    Advertising.InterstitialAdCompleted -= screenComplete;
  }

  private void rewardAdmob(RewardedAdNetwork network, AdLocation location)
  {
    reward();
  }

  private void reward()
  {
    // Uses the type set by the latest showReward call. The value none grants nothing.
    switch (lastRewardType)
    {
      case rewardType.revive:
        game.instance.revive();
        break;
      case rewardType.car:
        skin_manager.instance.rewardTimeSkin();
        break;
    }
  }

  void screenComplete(InterstitialAdNetwork network, AdLocation location)
  {
  }

  public static bool rewardAdsIsReady()
  {
    return Advertising.IsRewardedAdReady();
  }
  public static bool screenAdsIsReady()
  {
    return Advertising.IsInterstitialAdReady();
  }

  public static void showReward(rewardType reward)
  {
    Debug.Log("## showReward() : " + reward.ToString());
    lastRewardType = reward;
    Advertising.ShowRewardedAd();
  }

  public void showReward_revive()
  {
    showReward(rewardType.revive);
  }

  /// <summary>
  /// Reads the static instance, so an ads_manager must have run Awake first. Skipped when ads are
  /// disabled, unlike showForcedInterstitial.
  /// </summary>
  public static void showInterstitial()
  {
    if(instance.bl_ads)
    {
      Debug.Log("## showInterstitial()");
      Advertising.ShowInterstitialAd();
    }
  }

  public static void showForcedInterstitial()
  {
    Advertising.ShowInterstitialAd();
    Debug.Log("## showInterstitial()");
  }
}
