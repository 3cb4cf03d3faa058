/*
 * Gives every scene test a fresh device and a loaded game scene. The constructor sends console
 * output into log, clears saved prefs, and fixes time scale, random seed, language, network and
 * screen. It also resets the ad, game-service and purchase stubs, then registers and loads "game"
 * and runs one frame. Dispose puts the console back and fails the test if the engine host recorded
 * errors. Tests in the assembly never run in parallel because they share this static engine state.
 */
using System;
using System.IO;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the "game" scene as the example does, from a clean device, and drives it.</summary>
public abstract class Scene : IDisposable
{
  readonly TextWriter console = Console.Out;
  protected readonly StringWriter log = new StringWriter();

  protected Scene()
  {
    // Stubs print what they do to the console, so tests can search log for those lines.
    Console.SetOut(log);
    PlayerPrefs.DeleteAll();
    Time.timeScale = 1f;
    // A fixed seed makes generated maps the same on every run.
    UnityEngine.Random.InitState(1);
    Application.systemLanguage = SystemLanguage.English;
    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    Screen.width = 1080;
    Screen.height = 1920;
    Screen.safeArea = new Rect(0, 0, 1080, 1920);
    Advertising.Reset();
    GameServices.Reset();
    InAppPurchasing.Reset();
    EngineHost.Errors.Clear();
    // The scene is registered before LoadScene looks it up by name.
    game_scene.register();
    SceneManager.LoadScene("game");
    // One frame runs so the loaded scene is live before the test body starts.
    Frames(1);
  }

  public void Dispose()
  {
    Console.SetOut(console);
    EngineHost.Held = false;
    // Any engine error logged during the test fails it here, after the console has been restored.
    Assert.Empty(EngineHost.Errors);
  }

  protected static void Frames(int n)
  {
    for (int i = 0; i < n; i++) EngineHost.Frame();
  }

  protected static void Hold(int n)
  {
    // Input counts as held for exactly n frames, then is released.
    EngineHost.Held = true;
    Frames(n);
    EngineHost.Held = false;
  }

  protected static Transform Ui(string path) => ui_manager.box_ui.Find(path);

  protected static bool Open(string path) => ui_manager.isOpen(path);

  protected static string Text(string path) => Ui(path).GetComponent<Text>().text;

  protected static void Click(string path)
  {
    Button bt = Ui(path).GetComponent<Button>();
    // The assert fails with the path when the button is hidden or not interactable, rather than
    // pressing it anyway.
    Assert.True(bt.gameObject.activeInHierarchy && bt.interactable, path + " can't be pressed");
    bt.onClick.Invoke();
    Frames(1);
  }

  protected static Vector3 Ball => hero.instance.transform.position;
}
