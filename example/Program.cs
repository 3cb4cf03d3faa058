// The start: plays the engine's part. Registers the scene, loads "game", then reads one device
// event a line from standard input and prints the screen (each active UI object and its text).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
  static void Main()
  {
    // Registers build under "game", the name passed to LoadScene on the next line.
    game_scene.register();
    SceneManager.LoadScene("game");
    EngineHost.Frame();
    string line;
    while (!EngineHost.Quit && (line = Console.ReadLine()) != null)
    {
      // Splitting into at most three parts keeps spaces in the typed text, so "type ipf_stage 12
      // b" gives words[2] = "12 b".
      string[] words = line.Trim().Split(' ', 3);
      // The count defaults to 1 when absent or not a number: "wait" runs 1 frame and "wait 30"
      // runs 30, while a path in words[1] also yields 1.
      int n = words.Length > 1 && int.TryParse(words[1], out int k) ? k : 1;
      switch (words[0])
      {
        case "hold":
          // Held is true only across these n frames and is cleared before the next command.
          EngineHost.Held = true;
          frames(n);
          EngineHost.Held = false;
          break;
        case "wait":
          frames(n);
          break;
        case "click":
          Button bt = find(words[1])?.GetComponent<Button>();
          // Only an interactable button whose object is active in the hierarchy is clicked, but a
          // frame runs either way.
          if (bt != null && bt.interactable && bt.gameObject.activeInHierarchy) bt.onClick.Invoke();
          else Console.WriteLine("cannot click " + words[1]);
          frames(1);
          break;
        case "type":
          // Sets the field text directly, without running a frame.
          find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
          break;
        case "back":
          EngineHost.Escape = true;
          frames(1);
          break;
        case "pause":
        case "resume":
          EngineHost.Pause(words[0] == "pause");
          frames(1);
          break;
        case "quit":
          Application.Quit();
          break;
        default:
          // Unknown commands, empty lines included, skip the echo and the screen print.
          continue;
      }
      Console.WriteLine("== " + line);
      print(ui_manager.box_ui, "");
    }
  }

  static void frames(int n)
  {
    // Stops early once Quit is set, so "wait 1000" can end after fewer frames.
    for (int i = 0; i < n && !EngineHost.Quit; i++) EngineHost.Frame();
  }

  // A path names children under the UI root; "name[i]" picks the i-th child of that name.
  static Transform find(string path)
  {
    Transform t = ui_manager.box_ui;
    foreach (string part in path.Split('/'))
    {
      string name = part;
      int index = 0;
      if (part.EndsWith("]"))
      {
        // For "bt[2]", name is "bt" and index is the number between the brackets, 2.
        name = part.Substring(0, part.IndexOf('['));
        index = int.Parse(part.Substring(name.Length + 1, part.Length - name.Length - 2));
      }
      // Counts matching children whether active or not; ElementAtOrDefault gives null when there
      // are fewer than index + 1 of them.
      t = Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name == name).ElementAtOrDefault(index);
      if (t == null) return null;
    }
    return t;
  }

  static void print(Transform parent, string path)
  {
    for (int i = 0; i < parent.childCount; i++)
    {
      Transform c = parent.GetChild(i);
      // An inactive child is skipped together with everything below it.
      if (!c.gameObject.activeInHierarchy) continue;
      // Inactive earlier siblings are counted too, so the printed "name[i]" is the same child that
      // find resolves.
      int same = Enumerable.Range(0, i).Count(j => parent.GetChild(j).name == c.name);
      string p = path + c.name + (same > 0 ? "[" + same + "]" : "");
      Text tx = c.GetComponent<Text>();
      Button bt = c.GetComponent<Button>();
      Console.WriteLine(p + (tx != null ? ": " + tx.text : "") + (bt != null && !bt.interactable ? " (off)" : ""));
      print(c, p + "/");
    }
  }
}
