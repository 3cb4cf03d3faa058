// Stand-in for the Unity engine's runtime services (Time, Input, Random, PlayerPrefs, Application,
// Screen, SystemInfo, Debug, Resources, SceneManager). The host sets input, language, network and
// screen size through the settable members here and in EngineHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
  public static class Time
  {
    public static float deltaTime { get; internal set; }
    public static float fixedDeltaTime = 0.02f;
    public static float timeScale = 1f;
    public static float time { get; internal set; }
    public static int frameCount => EngineHost.frameCount;
  }

  public enum KeyCode { Escape = 27 }
  public struct Touch { public int fingerId; }

  public static class Input
  {
    /// <summary>
    /// Only button 0 and Escape follow the host, and every other button or key gives false, unlike
    /// Unity, which reads the real device.
    /// </summary>
    public static bool GetMouseButton(int button) => button == 0 && EngineHost.Held;
    public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.HeldDown;
    public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && EngineHost.Escape;
    // The host's screen press arrives as the mouse button, so there are no touches.
    public static Touch[] touches => new Touch[0];
  }

  public static class Random
  {
    static System.Random rng = new System.Random();
    public static void InitState(int seed) => rng = new System.Random(seed);
    public static float value => (float)rng.NextDouble();
    /// <summary>
    /// Max is never reached, since NextDouble stays below 1, unlike Unity, whose float Range can
    /// return max.
    /// </summary>
    public static float Range(float min, float max) => min + (max - min) * value;
    public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    public static Vector2 insideUnitCircle
    {
      get
      {
        while (true)
        {
          Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
          if (v.x * v.x + v.y * v.y <= 1) return v;
        }
      }
    }
    public static Vector3 onUnitSphere
    {
      get
      {
        while (true)
        {
          Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
          if (v.sqrMagnitude <= 1 && v.sqrMagnitude > 1e-4f) return v.normalized;
        }
      }
    }
  }

  /// <summary>Saved values, kept in memory for the life of the program.</summary>
  public static class PlayerPrefs
  {
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static void SetInt(string key, int value) => values[key] = value;
    public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    public static void SetString(string key, string value) => values[key] = value;
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static void DeleteAll() => values.Clear();
  }

  public enum SystemLanguage { Unknown, Korean, English, Japanese, ChineseSimplified, ChineseTraditional }
  public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

  public static class Application
  {
    public static int targetFrameRate;
    public static SystemLanguage systemLanguage = SystemLanguage.English;
    public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    /// <summary>
    /// Fixed at 1.0, unlike Unity, where it comes from the project's settings.
    /// </summary>
    public static string version => "1.0";
    public static void OpenURL(string url) => Debug.Log("open url: " + url);
    public static void Quit() => EngineHost.QuitGame();
  }

  public static class Screen
  {
    public static int width = 1080;
    public static int height = 1920;
    public static Rect safeArea = new Rect(0, 0, 1080, 1920);
  }

  public static class SystemInfo
  {
    /// <summary>
    /// Gives the machine name, unlike Unity, which gives an identifier for the device.
    /// </summary>
    public static string deviceUniqueIdentifier => Environment.MachineName;
  }

  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message);
  }

  public class TextAsset : Object
  {
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
  }

  public static class Resources
  {
    /// <summary>A TextAsset from the Resources folder beside the program, or a registered prefab.</summary>
    public static Object Load(string path, Type systemTypeInstance)
    {
      if (systemTypeInstance == typeof(TextAsset))
      {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
        string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
        return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
      }
      return EngineHost.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
    }
  }
}

namespace UnityEngine.SceneManagement
{
  public static class SceneManager
  {
    public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
  }
}
