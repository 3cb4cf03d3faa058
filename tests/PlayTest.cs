/*
 * xUnit play-through tests on the Scene base class: they set a stage, start a run, put the ball
 * where a case happens, let frames pass and check the game's state, its screens and the values
 * saved in PlayerPrefs. On places the hero over a generated piece and stops it, Until polls a
 * condition frame by frame and fails if it never holds, and Fall, Hit, ToGoal and Race combine the
 * two with set targets. Run is two Hold calls, since the first only opens the game screen and the
 * second sets the ball rolling.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTest : Scene
{
  static game G => game.instance;
  static hero H => hero.instance;
  static Rigidbody Rb => H.GetComponent<Rigidbody>();
  static Transform Piece(int i) => map.instance.ar_generated[i].transform;
  /// <summary>
  /// Index of the last generated piece; with stage one's five pieces (start, three middle ones,
  /// goal) it is 4, so the middle pieces are 1 to 3.
  /// </summary>
  static int Goal => map.instance.ar_generated.Count - 1;

  static void Run()
  {
    Hold(1);
    Hold(1);
  }

  /// <summary>
  /// Sets the hero half a unit up, x to the side and dz along the piece from its origin; zeroing
  /// velocity keeps the earlier speed from carrying into the new spot.
  /// </summary>
  static void On(int piece, float x, float dz)
  {
    H.transform.position = Piece(piece).position + new Vector3(x, 0.5f, dz);
    Rb.velocity = Vector3.zero;
  }

  /// <summary>
  /// Stops as soon as done holds and runs at most n frames, then asserts once more, so a condition
  /// still false after n frames fails the test.
  /// </summary>
  static void Until(Func<bool> done, int n)
  {
    for (int i = 0; i < n && !done(); i++) Frames(1);
    Assert.True(done());
  }

  /// <summary>
  /// Highest ball height over n frames less the height at the start; never negative, since top
  /// starts at that height.
  /// </summary>
  static float Rise(int n)
  {
    float y = Ball.y, top = y;
    for (int i = 0; i < n; i++)
    {
      Frames(1);
      top = Mathf.Max(top, Ball.y);
    }
    return top - y;
  }

  /// <summary>
  /// Start and goal (pieces 0 and Goal) are left out; each middle piece's first child must use the
  /// chapter's floor material.
  /// </summary>
  static void Look(int chapter)
  {
    Assert.Equal(G.ar_stageColor[chapter], cam.instance.camera.backgroundColor);
    Assert.Equal(G.ar_stageColor2[chapter], G.ar_light[0].color);
    for (int i = 1; i < Goal; i++)
    {
      Assert.Same(G.ar_bottomMat[chapter], Piece(i).GetChild(0).GetComponent<MeshRenderer>().sharedMaterial);
    }
  }

  /// <summary>
  /// Waits up to 100 frames for a backward z speed as the knock-back, then wants an ef_wave copy
  /// within 2 units of the target.
  /// </summary>
  static void Hit(Transform t, int piece, float dz)
  {
    On(piece, t.position.x, dz);
    Until(() => Rb.velocity.z < 0, 100);
    Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "ef_wave(Clone)" && (g.transform.position - t.position).magnitude < 2);
  }

  /// <summary>
  /// x 8 puts the ball off the side of the piece; the game-over panel must open within 150 frames.
  /// </summary>
  static void Fall(int piece)
  {
    On(piece, 8, 10);
    Until(() => Open("game/gameOver"), 150);
    Assert.Equal(game.en_play.over, G.st_play);
  }

  static void ToGoal()
  {
    On(Goal, 0, 2);
    Until(() => G.st_game == game.en_game.clear, 100);
  }

  /// <summary>
  /// wait is the frame count between the start and the jump to the goal, which the time-race tests
  /// vary to get slower or faster times.
  /// </summary>
  static void Race(int stage, int wait)
  {
    G.changeStage(stage);
    Run();
    Frames(wait);
    ToGoal();
  }

  [Fact]
  public void StartShowsStageOneInItsChapterWithSavedSkin()
  {
    Assert.True(Open("main"));
    Assert.False(Open("game"));
    Assert.Equal("1", Text("stageBar/tx_currentStage"));
    Assert.Equal("2", Text("stageBar/tx_nextStage"));
    Assert.Equal("ver.1.0", Text("main/tx_version"));
    Frames(1);
    Look(0);
    Assert.Equal(new[] { "start", "0.0", "0.0", "0.1", "goal" }, map.instance.ar_generated.Select(g => g.name.Replace("(Clone)", "")));

    PlayerPrefs.SetInt("currentSkin", 3);
    // Reloading the scene after saving skin 3 must leave one skin under box_skin, a copy of skin3.
    SceneManager.LoadScene("game");
    Frames(1);
    Assert.Equal(1, H.box_skin.childCount);
    Assert.Equal("skin3(Clone)", H.box_skin.GetChild(0).name);
  }

  [Fact]
  public void ChapterComesFromTheStageAndTenthStagesTakeTheirTen()
  {
    G.changeStage(7);
    Frames(1);
    // Stage one gives chapter 0, while changeStage(7) and changeStage(20) must both give chapter
    // 1's colors and floor material.
    Look(1);
    G.changeStage(20);
    Frames(1);
    Look(1);
  }

  [Fact]
  public void TapStartsRunAndBallWaitsForHold()
  {
    Hold(1);
    Assert.True(Open("game"));
    Assert.False(Open("main"));
    // After the first hold the ball stays at z 4 for 50 frames; only the second hold sets it
    // rolling straight along z.
    Frames(50);
    Assert.Equal(4f, Ball.z, 3);
    Hold(1);
    Frames(50);
    Assert.True(Ball.z > 8);
    Assert.Equal(0f, Ball.x, 3);
  }

  [Fact]
  public void HoldTurnsReleaseRollsOnCappedAndCheckpointFollowsFloors()
  {
    Run();
    Frames(100);
    // No checkpoint after 100 frames, piece 1's floor after 200; by then the speed sits at the
    // cap, 8, within the range 7.9 to 8.001.
    Assert.Null(H.saveTrans);
    Frames(100);
    Assert.Same(Piece(1).GetChild(0), H.saveTrans);
    Assert.InRange(Rb.velocity.magnitude, 7.9f, 8.001f);

    On(3, 0, 40);
    Frames(100);
    // Placed 40 units into piece 3, the ball rolls past the goal piece's z and the checkpoint
    // moves to piece 3's floor; rolling back onto piece 2 must not move it back.
    Assert.True(Ball.z > Piece(Goal).position.z);
    Assert.Same(Piece(3).GetChild(0), H.saveTrans);
    On(2, 0, 4);
    Frames(10);
    Assert.Same(Piece(3).GetChild(0), H.saveTrans);

    Hold(5);
    // Holding 5 frames turns the hero to a yaw of 40 degrees; once released it runs at the capped
    // speed along its facing (dot above 0.99).
    Assert.Equal(40f, H.transform.eulerAngles.y, 1);
    Frames(40);
    Assert.InRange(Rb.velocity.magnitude, 7.9f, 8.001f);
    Assert.True(Vector3.Dot(Rb.velocity.normalized, H.transform.forward) > 0.99f);
  }

  [Fact]
  public void BoostBreaksBlocksFillsBarAndRunsOut()
  {
    G.changeStage(10);
    Run();
    On(3, -3, 4);
    Until(() => H.ef_boost.activeSelf, 30);
    // While the boost runs every block is a trigger, so the ball passes through it.
    Assert.All(GameObject.FindGameObjectsWithTag("block"), b => Assert.True(b.GetComponent<Collider>().isTrigger));
    GameObject block = Piece(3).Find("block").gameObject;
    float t = 0;
    Until(() => { if (block.activeSelf) t = H.boostTimer; return !block.activeSelf; }, 150);
    // +30% of the 2 s boost, less this frame
    Assert.Equal(t + 0.58f, H.boostTimer, 3);
    // The bar width is 300 times the timer over the 2 s boost: a timer of 1 gives 150, a full 2
    // gives 300.
    Assert.Equal(300 * H.boostTimer / 2, ((RectTransform)Ui("game/boostBar/fill")).sizeDelta.x, 2);
    Until(() => !H.ef_boost.activeSelf, 60);
    Assert.Equal(0f, ((RectTransform)Ui("game/boostBar/fill")).sizeDelta.x);
    Assert.All(GameObject.FindGameObjectsWithTag("block"), b => Assert.False(b.GetComponent<Collider>().isTrigger));
  }

  [Fact]
  public void JumpPadJumpsAtMostOncePerSecond()
  {
    G.changeStage(10);
    Run();
    Frames(50);
    On(4, 0, 4);
    // A pass at dz 4 lifts the ball more than 1 unit, another at dz 6.5 right after lifts it less
    // than 0.1, and after 30 more frames the pad lifts again.
    Assert.True(Rise(30) > 1);
    On(4, 0, 6.5f);
    Assert.True(Rise(25) < 0.1f);
    Frames(30);
    On(4, 0, 4);
    Assert.True(Rise(30) > 1);
  }

  [Fact]
  public void BlocksAndWallKnockBackWithHitEffect()
  {
    G.changeStage(9);
    Run();
    Hit(Piece(1).Find("block"), 1, 7);
    Hit(Piece(1).Find("blockRed"), 1, 19);
    Hit(Piece(5).Find("wall"), 5, 18);
  }

  [Fact]
  public void WallSpinsTheOtherWayOnMirroredPiece()
  {
    foreach (int stage in new[] { 9, 10 })
    {
      G.changeStage(stage);
      Transform wall = Piece(5).Find("wall");
      Vector3 f = wall.forward;
      Frames(1);
      // The sign of the cross product's y tells which way the wall turned in one frame; it must
      // match the piece's x scale, so a mirrored piece (scale x -1) turns the wall the other way.
      Assert.True(Piece(5).localScale.x * Vector3.Cross(f, wall.forward).y > 0);
    }
  }

  [Fact]
  public void GoalClearsRaisesBestRidesOnAndNextGoesToStageTwo()
  {
    Run();
    // Stage one is cleared within 1200 frames; 150 frames later the best stage is 2 and the ball
    // has rolled past z 1000, with an active clear decoration still ahead of it.
    Until(() => G.st_game == game.en_game.clear, 1200);
    Assert.True(Open("clear"));
    Assert.False(Open("game"));
    Assert.True(H.ef_clear.activeSelf);
    Frames(150);
    Assert.Equal(2, G.bestStage);
    Assert.True(Ball.z > 1000);
    Transform deco = map.instance.box_deco;
    Assert.Contains(Enumerable.Range(0, deco.childCount).Select(deco.GetChild), c => c.name == "clear(Clone)" && c.gameObject.activeSelf && c.position.z > Ball.z);

    Click("clear/bt_next");
    Assert.True(Open("main"));
    Assert.False(Open("clear"));
    Assert.False(Open("pop_rate"));
    Assert.Equal("2", Text("stageBar/tx_currentStage"));
    Assert.Equal(new[] { "start", "0.1", "0.0", "0.1", "goal" }, map.instance.ar_generated.Select(g => g.name.Replace("(Clone)", "")));
    Assert.Equal(new Vector3(0, 0.5f, 4), Ball);
  }

  [Fact]
  public void BestRisesOnlyOnNewestStageAndRateAsksAtEleven()
  {
    Race(10, 0);
    // The rate popup shows only after the first clear that lifts best to 11; a repeat of stage 10
    // keeps best at 11, and stage 11's clear does not ask again.
    Assert.Equal(11, G.bestStage);
    Click("clear/bt_next");
    Assert.True(Open("pop_rate"));
    Click("pop_rate/bt_close");

    Race(10, 0);
    Assert.Equal(11, G.bestStage);
    Click("clear/bt_next");
    Assert.Equal("10", Text("stageBar/tx_currentStage"));
    Assert.False(Open("pop_rate"));

    Race(11, 0);
    Assert.Equal(12, G.bestStage);
    Click("clear/bt_next");
    Assert.False(Open("pop_rate"));
  }

  [Fact]
  public void FallEndsRunReviveAtCheckpointRestartResets()
  {
    Run();
    Frames(200);
    Fall(1);
    Click("game/gameOver/revive");
    // Reviving shows an ad, closes the panel and sets the ball 2 up and 2 ahead of the checkpoint,
    // using up the one life.
    Assert.Contains("rewarded ad shown", log.ToString());
    Assert.False(Open("game/gameOver"));
    Assert.True((Ball - H.saveTrans.position - new Vector3(0, 2, 2)).magnitude < 0.05f);
    Assert.Equal(0, game.life);

    Fall(1);
    // With no life left the revive button is hidden, and restart goes back to stage one with a
    // fresh state.
    Assert.False(Open("game/gameOver/revive"));
    Click("game/gameOver/restart");
    Assert.True(Open("main"));
    Assert.Equal("1", Text("stageBar/tx_currentStage"));
    Assert.False(Open("game"));
    Assert.False(Ui("game/gameOver").gameObject.activeSelf);
    Assert.Equal(game.en_play.play, G.st_play);
    Assert.Null(H.saveTrans);
    Assert.Equal(new Vector3(0, 0.5f, 4), Ball);
    Hold(1);
    Assert.True(Open("game"));
    Assert.Equal(game.en_game.game, G.st_game);
    Assert.False(Open("game/gameOver"));
  }

  [Fact]
  public void ReviveNeedsCheckpointLifeOrTestFlagAndAnAd()
  {
    Run();
    Fall(0);
    Assert.False(Open("game/gameOver/revive"));
    Click("game/gameOver/restart");
    Run();
    Frames(200);
    // With no network the revive click does nothing: the panel stays and the life is kept.
    Application.internetReachability = NetworkReachability.NotReachable;
    Fall(1);
    Click("game/gameOver/revive");
    Assert.True(Open("game/gameOver"));
    Assert.Equal(1, game.life);

    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    Click("game/gameOver/revive");
    // bl_reviveTest allows a revive with no life left; over the whole test only one log line may
    // read rewarded ad shown.
    G.bl_reviveTest = true;
    Fall(1);
    Click("game/gameOver/revive");
    Assert.False(Open("game/gameOver"));
    Assert.Single(log.ToString().Split('\n'), l => l == "rewarded ad shown");
  }

  [Fact]
  public void TimeRaceClocksFromReleaseAndKeepsNewRecord()
  {
    Click("main/bt_rank");
    G.changeStage(10);
    // start and unlock in one press: not released yet
    Hold(2);
    Assert.Equal(0f, G.timeScore);
    Frames(50);
    // 50 frames after release the clock reads 1, and with no record the best reads ----.
    Assert.Equal(1f, G.timeScore, 3);
    Assert.Equal("----", Text("game/tx_best"));
    ToGoal();
    float t = G.timeScore;
    Assert.True(G.bl_timeRaceNewScore);
    Assert.True(Open("clear/newScore"));
    // The record is saved with two decimals and reported in thousandths cut to a whole number: a
    // time of 1.5 reports 1500.
    Assert.Equal(t.ToString("F2"), PlayerPrefs.GetString("timeScore10"));
    Assert.Contains("report score: 10 = " + (long)(t * 1000f), log.ToString());
  }

  [Fact]
  public void TimeRaceKeepsBestUntilBeaten()
  {
    Race(10, 60);
    string best = PlayerPrefs.GetString("timeScore10");
    Click("clear/bt_next");
    // A wait of 100 frames is slower than the 60 of the record, so nothing changes; the 30-frame
    // run beats it and is saved.
    Race(10, 100);
    Assert.False(G.bl_timeRaceNewScore);
    Assert.False(Open("clear/newScore"));
    Assert.Equal(best, PlayerPrefs.GetString("timeScore10"));
    Click("clear/bt_next");
    Race(10, 30);
    Assert.True(G.bl_timeRaceNewScore);
    Assert.Equal(G.timeScore.ToString("F2"), PlayerPrefs.GetString("timeScore10"));
  }
}
