/*
 * Checks the scene's platform services through stubs that print to the console, asserting on those
 * lines and sometimes on their order. It covers language choice, localized strings, game-service
 * and leaderboard buttons, the no-network popup and ad removal. It also covers the revive button,
 * interstitials, analytics on the first clear, links, and how the camera fits the screen shape.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServicesTest : Scene
{
  static void Reload()
  {
    SceneManager.LoadScene("game");
    Frames(1);
  }

  [Fact]
  public void KoreanDeviceShowsKoreanText()
  {
    Application.systemLanguage = SystemLanguage.Korean;
    Reload();
    Assert.Equal("화면을 눌러 시작", Text("main/tx_tap"));
  }

  [Theory]
  [InlineData(SystemLanguage.English, -1, "TAP TO START")]
  [InlineData(SystemLanguage.Japanese, -1, "タップしてスタート")]
  [InlineData(SystemLanguage.ChineseSimplified, -1, "点击开始")]
  [InlineData(SystemLanguage.ChineseTraditional, -1, "點擊開始")]
  [InlineData(SystemLanguage.Unknown, -1, "TAP TO START")]
  [InlineData(SystemLanguage.Japanese, 0, "화면을 눌러 시작")]
  public void LanguageRowComesFromSavedOrDeviceLanguage(SystemLanguage device, int saved, string tap)
  {
    Application.systemLanguage = device;
    // A saved lang row overrides the device language, while saved = -1 leaves it unset. Japanese
    // with row 0 shows the Korean text, and Unknown falls back to English.
    if (saved >= 0) PlayerPrefs.SetInt("lang", saved);
    Reload();
    Assert.Equal(tap, Text("main/tx_tap"));
  }

  [Fact]
  public void MissingCodeAndLineBreaks()
  {
    // An unknown code gives "#none", and notice0 comes back with a real newline.
    Assert.Equal("#none", localStr.getStr("nothing"));
    Assert.Equal("Your ball is waiting!\nReady for another run?", localStr.getStr("notice0"));
  }

  [Fact]
  public void ServiceButtonsOpenBoardsAndRestore()
  {
    Click("main/bt_rank");
    Assert.True(GameServices.IsInitialized());
    string s = log.ToString();
    // The InRange check proves the login line is present and printed before the all-boards UI is
    // opened.
    Assert.InRange(s.IndexOf("game services: logged in"), 0, s.IndexOf("leaderboard UI: all"));
    PlayerPrefs.SetInt("bestStage", 10);
    Reload();
    Click("main/bt_mode");
    Click("main/mode/bt_stage");
    // After choosing best stage 10, the time board opens for board 10.
    Click("main/bt_rankTime");
    Assert.Contains("leaderboard UI: 10", log.ToString());
    Click("main/bt_restore");
    // Restore fails in the stub and shows an alert.
    Assert.Contains("alert: Fail: Restore Fail", log.ToString());
  }

  [Fact]
  public void NoNetworkShowsTheErrorPopup()
  {
    // With no network the rank button does not initialize services and shows the error popup
    // instead.
    Application.internetReachability = NetworkReachability.NotReachable;
    Click("main/bt_rank");
    Assert.False(GameServices.IsInitialized());
    Assert.True(Open("pop_message/pop"));
    Assert.Equal("Cannot connect to the network.", Text("pop_message/pop/tx"));
  }

  [Fact]
  public void NoAdsHidesBannerAndButton()
  {
    Assert.True(Advertising.IsBannerShowing);
    Assert.True(Open("main/bt_noAds"));
    // Turning bl_ads off hides the banner at once. The button hides on check(), and both stay off
    // after a reload.
    ads_manager.instance.bl_ads = false;
    Assert.False(Advertising.IsBannerShowing);
    Ui("main/bt_noAds").GetComponent<bt_noAds>().check();
    Assert.False(Open("main/bt_noAds"));
    Reload();
    Assert.False(Advertising.IsBannerShowing);
    Assert.False(Open("main/bt_noAds"));
  }

  [Fact]
  public void ReviveButtonShowsReadyOrNoNetwork()
  {
    // Two holds start a run. Moving the ball sideways to x = 20 makes it fall, and 90 frames bring
    // game over with revive ready.
    Hold(1);
    Hold(1);
    hero.instance.transform.position = new Vector3(0, 0.5f, 40);
    Frames(5);
    hero.instance.transform.position = new Vector3(20, 0.5f, 40);
    Frames(90);
    Assert.True(Open("game/gameOver/revive/normal"));
    Assert.False(Open("game/gameOver/revive/wifi"));
    // Losing the network switches revive to its wifi state on the next frame.
    Application.internetReachability = NetworkReachability.NotReachable;
    Frames(1);
    Assert.True(Open("game/gameOver/revive/wifi"));
    Assert.False(Open("game/gameOver/revive/normal"));
    Assert.False(Open("game/gameOver/revive/loading"));
  }

  [Fact]
  public void InterstitialsOnlyWhileAdsAreOn()
  {
    ads_manager.showInterstitial();
    Assert.Contains("interstitial ad shown", log.ToString());
    ads_manager.instance.bl_ads = false;
    // The log is cleared so the earlier ad line does not satisfy the next assert.
    log.GetStringBuilder().Clear();
    ads_manager.showInterstitial();
    Assert.DoesNotContain("interstitial ad shown", log.ToString());
    // A forced interstitial shows even with ads off.
    ads_manager.showForcedInterstitial();
    Assert.Contains("interstitial ad shown", log.ToString());
  }

  [Fact]
  public void AnalyticsAtStartAndOnFirstClearOnly()
  {
    Frames(1);
    string s = log.ToString();
    Assert.Contains("igaworks: InitPlugin", s);
    Assert.Contains("igaworks: setUserId " + SystemInfo.deviceUniqueIdentifier, s);
    // The popup resource is requested before the notice banner is shown.
    Assert.InRange(s.IndexOf("requestPopupResource"), 0, s.IndexOf("showPopUp noticebanner"));
    Hold(1);
    Hold(1);
    // 1100 frames of play clear stage 1. The first clear logs firstTimeExperience and retention,
    // and clearing stage 1 again logs neither.
    Frames(1100);
    Assert.True(Open("clear"));
    Assert.Contains("igaworks: firstTimeExperience stageclear_1", log.ToString());
    Assert.Contains("igaworks: retention stageclear_1", log.ToString());
    Click("clear/bt_next");
    Ui("main/ipf_stage").GetComponent<InputField>().text = "1";
    Click("main/bt_go");
    log.GetStringBuilder().Clear();
    Hold(1);
    Hold(1);
    Frames(1100);
    Assert.True(Open("clear"));
    Assert.DoesNotContain("stageclear", log.ToString());
  }

  [Fact]
  public void LinksOpenTheirUrl()
  {
    ui_manager.open("pop_rate");
    Click("pop_rate/bt_rate");
    Assert.Contains("open url: market://details?id=com.example.ballrace", log.ToString());
    // Rating saves wasRate = 1.
    Assert.Equal(1, PlayerPrefs.GetInt("wasRate"));
    // urlLink opens whatever its url field holds.
    urlLink link = new GameObject("link").AddComponent<urlLink>();
    link.url = "https://example.com";
    link.link();
    Assert.Contains("open url: https://example.com", log.ToString());
  }

  [Fact]
  public void NarrowScreenWidensViewAndFitsSafeArea()
  {
    // On a 1080x2340 screen with a safe area 70 up and 2200 tall, the camera rect gets y = 70/2340
    // ≈ 0.030 and height = 2200/2340 ≈ 0.940. The field of view widens to about 70.5.
    Screen.width = 1080;
    Screen.height = 2340;
    Screen.safeArea = new Rect(0, 70, 1080, 2200);
    Reload();
    Camera c = cam.instance.camera;
    Assert.Equal(70.5f, c.fieldOfView, 2);
    Assert.Equal(2200f / 2340, c.rect.height, 4);
    Assert.Equal(70f / 2340, c.rect.y, 4);
  }

  [Fact]
  public void WideScreenKeepsView()
  {
    // 1440x1920 is wider than the fixture's 1080x1920, so the view stays at 60 with the full rect.
    Screen.width = 1440;
    Reload();
    Assert.Equal(60f, cam.instance.camera.fieldOfView);
    Assert.Equal(new Rect(0, 0, 1, 1), cam.instance.camera.rect);
  }
}
