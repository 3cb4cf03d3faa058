/*
 * At Awake, loads skin prefabs from Resources paths "skin/0", "skin/1" and so on into ar_skin.
 */
using System.Collections.Generic;
using UnityEngine;

public class skin_manager_back : MonoBehaviour {

  public static skin_manager_back instance;
  public List<GameObject> ar_skin = new List<GameObject>();

  void Awake()
  {
    instance = GetComponent<skin_manager_back>();
    load();
  }

  // Use this for initialization
  void Start () {

  }

  private void load()
  {
    // Loading stops at the first missing index, so a gap in the numbering hides every later
    // prefab.
    for (int n = 0;; n++)
    {
      string str = "skin/" + n.ToString();
      GameObject gbj = Resources.Load(str, typeof(GameObject)) as GameObject;
      if (gbj != null)
      {
        ar_skin.Add(gbj);
      }
      else
      {
        break;
      }
    }
  }

}
