using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// dic_stage holds the stage rows by code. Duplicate codes make Add throw.
/// </summary>
public class stage_manager : MonoBehaviour
{
  public static List<Dictionary<string, object>> ar_stage;
  public static Dictionary<string, Dictionary<string, object>> dic_stage;

  void Awake()
  {
    ar_stage = CSVReader.Read("stage");

    dic_stage = new Dictionary<string, Dictionary<string, object>>();
    for (int n = 0; n < ar_stage.Count; n++)
    {
      dic_stage.Add(ar_stage[n]["code"].ToString(), ar_stage[n]);
    }
  }
}
