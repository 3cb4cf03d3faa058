/*
 * Drives the game scene through its UI the way a player would. Tests cover stage choice, typed
 * stage codes, the stage bar at the last stage, the skin gallery, time skins, sound, pause,
 * reminders, the back key, quit, the message popup and reset. Each test starts from the fresh
 * state the Scene fixture sets up. Tests that depend on saved progress write PlayerPrefs and then
 * reload, so the scene reads the new values. Gallery cells and stage buttons are found by child
 * index under fixed UI paths.
 */
using System;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreensTest : Scene
{
  /// <summary>
  /// Index i is the position of a skin cell in the gallery grid, in skin order.
  /// </summary>
  static Transform Row(int i) => Ui("main/cars/scroll/grid").GetChild(i);

  static Transform StageBt(int i) => Ui("main/mode/stages").GetChild(i);

  /// <summary>
  /// Reads activeSelf, so only the child's own flag counts, not whether its parents are shown.
  /// </summary>
  static bool On(Transform t, string c) => t.Find(c).gameObject.activeSelf;

  /// <summary>
  /// Unlike Click, this skips the visible-and-interactable check, so it can press cells in any
  /// state.
  /// </summary>
  static void Press(Transform t)
  {
    t.GetComponent<Button>().onClick.Invoke();
    Frames(1);
  }

  static void Back()
  {
    // The escape flag stands for one press of the back key during the next frame.
    EngineHost.Escape = true;
    Frames(1);
  }

  /// <summary>
  /// Reloading makes the scene read PlayerPrefs written after the fixture's first load.
  /// </summary>
  static void Reload()
  {
    SceneManager.LoadScene("game");
    Frames(1);
  }

  static void Type(string s)
  {
    Ui("main/ipf_stage").GetComponent<InputField>().text = s;
    Click("main/bt_go");
  }

  /// <summary>
  /// Four stage buttons are labelled 10, 20, 30 and 40; for example, i = 2 gives 10*2+10 = 30. With
  /// bestStage 20 only the first is interactable. The best-stage button shows 20.
  /// </summary>
  [Fact]
  public void ModeScreenOpensClearedStagesAndChangesStage()
  {
    // Set without a reload, because the mode screen reads bestStage when it opens.
    PlayerPrefs.SetInt("bestStage", 20);
    Click("main/bt_mode");
    Assert.Equal(4, Ui("main/mode/stages").childCount);
    for (int i = 0; i < 4; i++)
    {
      Assert.Equal((10 * i + 10).ToString(), StageBt(i).Find("tx").GetComponent<Text>().text);
      Assert.Equal(i == 0, StageBt(i).GetComponent<Button>().interactable);
    }
    Assert.Equal("20", Text("main/mode/bt_stage/tx"));
    Press(StageBt(0));
    Assert.False(Open("main/mode"));
    Assert.Equal(10, game.instance.currentStage);
    Assert.Equal(8, map.instance.ar_generated.Count);
    Assert.Equal("10", Text("stageBar/tx_currentStage"));
    // After picking stage 10 the next-stage label is "-". After picking the best stage (20) it
    // reads "21".
    Assert.Equal("-", Text("stageBar/tx_nextStage"));

    Click("main/bt_mode");
    Click("main/mode/bt_stage");
    Assert.False(Open("main/mode"));
    Assert.Equal(20, game.instance.currentStage);
    Assert.Equal("21", Text("stageBar/tx_nextStage"));
  }

  [Fact]
  public void TypedStageNumbersChangeStageAndDottedOnesPickATestPiece()
  {
    // A dotted code gives a negative stage: "1.2" becomes -12. Pieces 1 to 5 of the 7 generated
    // are clones of the "1.2" piece.
    Type("1.2");
    Assert.Equal(-12, game.instance.currentStage);
    var pieces = map.instance.ar_generated;
    Assert.Equal(7, pieces.Count);
    for (int i = 1; i <= 5; i++)
    {
      Assert.Equal("1.2(Clone)", pieces[i].name);
    }
    Assert.Equal("-12", Text("stageBar/tx_currentStage"));
    Assert.Equal("-", Text("stageBar/tx_nextStage"));

    // Input that is not a number, or is empty, leaves the stage and map as they were.
    Type("x1");
    Type("");
    Assert.Equal(-12, game.instance.currentStage);
    Assert.Equal(7, map.instance.ar_generated.Count);

    Type("3");
    Assert.Equal(3, game.instance.currentStage);
    Assert.Equal(6, map.instance.ar_generated.Count);
  }

  [Fact]
  public void StageBarShowsComingSoonOnlyOnLastStagePastTheEnd()
  {
    // A bestStage past the last stage (41 against 40) loads stage 40 with "coming soon" shown and
    // an empty next label.
    PlayerPrefs.SetInt("bestStage", 41);
    Reload();
    Assert.Equal(40, game.instance.currentStage);
    Assert.True(Open("stageBar/comingSoon"));
    Assert.Equal("", Text("stageBar/tx_nextStage"));

    Click("main/bt_mode");
    // Stage button 2 is stage 30, which hides "coming soon". Button 3 is stage 40, which shows it
    // again.
    Press(StageBt(2));
    Assert.False(Open("stageBar/comingSoon"));
    Assert.Equal("-", Text("stageBar/tx_nextStage"));

    Click("main/bt_mode");
    Press(StageBt(3));
    Assert.True(Open("stageBar/comingSoon"));
    Assert.Equal("", Text("stageBar/tx_nextStage"));
  }

  [Fact]
  public void GalleryShowsSkinStatesUnlocksStageSkinsAndPutsTheChosenOneOn()
  {
    PlayerPrefs.SetInt("bestStage", 10);
    Reload();
    // The extra frame lets the gallery button's notice appear.
    Frames(1);
    Assert.True(Open("main/bt_cars/notice"));
    Click("main/bt_cars");
    Assert.Equal(6, Ui("main/cars/scroll/grid").childCount);
    // Each cell has exactly one state child active. Row 0 is owned, row 1 can be unlocked, rows 2
    // and 3 are stage-locked (row 3 at stage 20), and rows 4 and 5 are time-locked.
    string[] shown = { "own", "unlock", "stage", "stage", "time", "time" };
    for (int i = 0; i < 6; i++)
    {
      foreach (string c in new[] { "own", "unlock", "unlockTime", "stage", "time" })
      {
        Assert.Equal(c == shown[i], On(Row(i), c));
      }
    }
    Assert.Equal("20", Row(3).Find("stage/tx").GetComponent<Text>().text);
    // A saved value of 2 marks a skin as owned.
    Assert.Equal(2, PlayerPrefs.GetInt("skin_0"));

    // Pressing a stage-locked cell leaves skin_2 at 0.
    Press(Row(2));
    Assert.Equal(0, PlayerPrefs.GetInt("skin_2"));
    // The first press on an unlockable cell unlocks it and keeps the gallery open. A second press
    // wears the skin, closes the gallery, clears the notice and saves currentSkin.
    Press(Row(1));
    Assert.Equal(2, PlayerPrefs.GetInt("skin_1"));
    Assert.True(On(Row(1), "own"));
    Assert.True(Open("main/cars"));

    Press(Row(1));
    Assert.False(Open("main/cars"));
    Assert.False(Open("main/bt_cars/notice"));
    Assert.Equal(1, PlayerPrefs.GetInt("currentSkin"));
    Assert.Equal(1, hero.instance.box_skin.childCount);
    Assert.Equal("skin1(Clone)", hero.instance.box_skin.GetChild(0).name);

    // The worn skin comes back after a reload.
    Reload();
    Assert.Equal("skin1(Clone)", hero.instance.box_skin.GetChild(0).name);
  }

  [Fact]
  public void TimeSkinCountsDownADayThenUnlocksThroughRewardedAd()
  {
    Click("main/bt_cars");
    // On a fresh device the first time skin (row 4) counts down from 23:59:xx, and row 5 shows no
    // text.
    Assert.Matches(@"^23:59:[0-5]\d$", Row(4).Find("time/tx").GetComponent<Text>().text);
    Assert.Equal("", Row(5).Find("time/tx").GetComponent<Text>().text);

    // Setting lastSkinTime a day and a second into the past makes row 4 show unlockTime after one
    // frame. Row 5 stays on time.
    PlayerPrefs.SetString("lastSkinTime", DateTime.Now.AddHours(-24).AddSeconds(-1).Ticks.ToString());
    Frames(1);
    Assert.True(On(Row(4), "unlockTime"));
    Assert.False(On(Row(4), "unlock"));
    Assert.True(On(Row(5), "time"));
    Click("main/cars/bt_close");
    Assert.True(Open("main/bt_cars/notice"));

    Click("main/bt_cars");
    // Pressing the unlockTime cell shows a rewarded ad and sets skin_4 to owned. It also sets
    // timeSkinNum to 5, starts row 5's countdown and sets lastSkinTime to about now.
    Press(Row(4));
    Assert.Contains("rewarded ad shown", log.ToString());
    Assert.Equal(2, PlayerPrefs.GetInt("skin_4"));
    Assert.True(On(Row(4), "own"));
    Assert.Equal(5, skin_manager.instance.timeSkinNum);
    Assert.True(On(Row(5), "time"));
    Assert.Matches(@"^23:59:[0-5]\d$", Row(5).Find("time/tx").GetComponent<Text>().text);
    long ticks = long.Parse(PlayerPrefs.GetString("lastSkinTime"));
    Assert.True((DateTime.Now - new DateTime(ticks)).Duration() < TimeSpan.FromMinutes(1));
    Click("main/cars/bt_close");
    Assert.False(Open("main/bt_cars/notice"));
  }

  [Fact]
  public void SoundButtonTogglesIconAndListenerAndIsKept()
  {
    Image icon = Ui("main/bt_sound").GetComponent<Image>();
    Assert.Equal("sound_on", icon.sprite.name);
    Click("main/bt_sound");
    Assert.Equal("sound_off", icon.sprite.name);
    Assert.True(AudioListener.pause);
    Assert.Equal(0, PlayerPrefs.GetInt("option_sound"));

    Reload();
    Assert.Equal("sound_off", Ui("main/bt_sound").GetComponent<Image>().sprite.name);
    Assert.True(AudioListener.pause);
    Click("main/bt_sound");
    Assert.Equal("sound_on", Ui("main/bt_sound").GetComponent<Image>().sprite.name);
    Assert.False(AudioListener.pause);
  }

  [Fact]
  public void PauseButtonsAndBackgroundStopTimeUnlessGameOverShows()
  {
    // Going to the background before play leaves time running. Hold(1) starts a run so the pause
    // button can be pressed.
    EngineHost.Pause(true);
    Assert.Equal(1f, Time.timeScale);
    Hold(1);
    Click("game/bt_pause");
    Assert.Equal(0f, Time.timeScale);
    Assert.True(Open("game/bt_unPause"));
    Assert.False(Open("game/bt_pause"));
    Click("game/bt_unPause");
    Assert.Equal(1f, Time.timeScale);
    Assert.True(Open("game/bt_pause"));

    // Going to the background during play freezes time, and returning does not resume it; only
    // bt_unPause does.
    EngineHost.Pause(true);
    EngineHost.Pause(false);
    Assert.Equal(0f, Time.timeScale);
    Click("game/bt_unPause");

    // Dropping the ball below the track shows game over. After that, going to the background does
    // not stop time.
    hero.instance.transform.position = new Vector3(0f, -20f, 0f);
    Frames(1);
    Assert.True(Open("game/gameOver"));
    EngineHost.Pause(true);
    Assert.Equal(1f, Time.timeScale);
  }

  [Fact]
  public void BackgroundReplacesPendingWithTwoDailyReminders()
  {
    // Going to the background replaces the pending reminder with two. They fall at now plus 1 day
    // (i = 0) and plus 2 days (i = 1), within a minute, with the same title and body.
    Notifications.ScheduleLocalNotification(DateTime.Now, new NotificationContent());
    EngineHost.Pause(true);
    Assert.Equal(2, Notifications.Pending.Count);
    for (int i = 0; i < 2; i++)
    {
      var n = Notifications.Pending[i];
      Assert.True((n.Key - DateTime.Now.AddDays(i + 1)).Duration() < TimeSpan.FromMinutes(1));
      Assert.Equal("Notice", n.Value.title);
      Assert.Equal("Your ball is waiting!\nReady for another run?", n.Value.body);
    }
  }

  [Fact]
  public void BackKeyClosesTopPopupOpensQuitPausesAndPressesNext()
  {
    // Back closes the popup opened last, whichever it is. With no popup open on the main screen,
    // back opens quit, and a second back closes it.
    Click("main/bt_cars");
    Click("main/bt_mode");
    Back();
    Assert.False(Open("main/mode"));
    Assert.True(Open("main/cars"));
    Back();
    Assert.False(Open("main/cars"));
    Assert.False(Open("quit"));
    Click("main/bt_mode");
    Click("main/bt_cars");
    Back();
    Assert.False(Open("main/cars"));
    Assert.True(Open("main/mode"));
    Back();
    Assert.False(Open("main/mode"));
    Back();
    Assert.True(Open("quit"));
    Back();
    Assert.False(Open("quit"));
    Assert.True(Open("main"));

    // During play, back pauses.
    Hold(1);
    Back();
    Assert.Equal(0f, Time.timeScale);
    Click("game/bt_unPause");
    var pieces = map.instance.ar_generated;
    // Placing the ball 1 up and 10 ahead of the last generated piece clears the stage. Back from
    // the clear screen returns to main with the stage at 2.
    hero.instance.transform.position = pieces[pieces.Count - 1].transform.position + new Vector3(0f, 1f, 10f);
    Frames(1);
    Assert.True(Open("clear"));
    Back();
    Assert.True(Open("main"));
    Assert.False(Open("clear"));
    Assert.False(Open("quit"));
    Assert.Equal("2", Text("stageBar/tx_currentStage"));
  }

  [Fact]
  public void QuitYesEndsTheProgram()
  {
    Back();
    Click("quit/bt_yes");
    // The flag is read and reset before the assert, so a failure cannot leave Quit set for later
    // tests.
    bool quit = EngineHost.Quit;
    EngineHost.Quit = false;
    Assert.True(quit);
  }

  [Fact]
  public void MessagePopupShowsButtonsAndSendsPressedIndexAtFrameEnd()
  {
    int got = -1;
    // The pressed index reaches OnButton only at the end of the frame, not during onClick.
    pop_message.OnButton += n => got = n;
    pop_message.instance.open("hi", "a", "b");
    Assert.Equal("hi", Text("pop_message/pop/tx"));
    Assert.True(Open("pop_message/pop/bt0"));
    Assert.True(Open("pop_message/pop/bt1"));
    Assert.Equal("b", Text("pop_message/pop/bt1/tx"));
    Ui("pop_message/pop/bt1").GetComponent<Button>().onClick.Invoke();
    Assert.False(Open("pop_message/pop"));
    Assert.Equal(-1, got);
    Frames(1);
    Assert.Equal(1, got);

    got = -1;
    // The handler added before open("one") gets nothing from the press after close() and a second
    // open, so got stays -1.
    pop_message.OnButton += n => got = n;
    pop_message.instance.open("one");
    Assert.False(Open("pop_message/pop/bt1"));
    // With only a message given, a single button labelled OK is shown.
    Assert.Equal("OK", Text("pop_message/pop/bt0/tx"));
    pop_message.instance.close();
    pop_message.instance.open("two", "x");
    Click("pop_message/pop/bt0");
    Assert.Equal(-1, got);
  }

  [Fact]
  public void ResetAllDeletesSavesAndReloadsTheScene()
  {
    game old = game.instance;
    Type("5");
    Click("main/bt_sound");
    // Reset deletes every save and reloads the scene. The test sees a new game instance, stage 1
    // and sound back on.
    Click("main/bt_reset");
    Assert.NotSame(old, game.instance);
    Assert.False(PlayerPrefs.HasKey("bestStage"));
    Assert.False(PlayerPrefs.HasKey("option_sound"));
    Assert.False(AudioListener.pause);
    Assert.Equal(1, game.instance.currentStage);
    Assert.Equal("1", Text("stageBar/tx_currentStage"));
  }
}
