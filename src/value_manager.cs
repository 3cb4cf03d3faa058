/*
 * At Awake, loads the "value" CSV of code, type and value columns. Each row goes into a typed
 * dictionary chosen by its type letter: i int, f float, d decimal, s string, b bool, l long. The
 * static getters return the stored value, or a default when the code is missing.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class value_manager : MonoBehaviour
{
  public static value_manager instance;
  public static List<Dictionary<string, object>> ar;
  public static Dictionary<string, int> dic_int;
  public static Dictionary<string, float> dic_float;
  public static Dictionary<string, decimal> dic_decimal;
  public static Dictionary<string, string> dic_string;
  public static Dictionary<string, bool> dic_bool;
  public static Dictionary<string, long> dic_long;

  void Awake()
  {
    instance = GetComponent<value_manager>();

    ar = CSVReader.Read("value");

    dic_int = new Dictionary<string, int>();
    dic_float = new Dictionary<string, float>();
    dic_decimal = new Dictionary<string, decimal>();
    dic_string = new Dictionary<string, string>();
    dic_bool = new Dictionary<string, bool>();
    dic_long = new Dictionary<string, long>();

    for (int n = 0; n < ar.Count; n++)
    {
      bool bl = true;
      string code = ar[n]["code"].ToString();
      string type = ar[n]["type"].ToString();
      string value = ar[n]["value"].ToString();
      // Rows with an empty code, type or value are skipped.
      if(code==string.Empty || code==null || type==string.Empty || type==null || value==string.Empty || value==null)
      {
        bl=false;
      }
      if(bl)
      {
        // Unknown type letters are ignored. The same code may appear under different types, but
        // Add throws on a repeat within one type, and a value that fails to parse also throws.
        switch (type)
        {
          case "i":
          {
            dic_int.Add(code, int.Parse(value));
          }break;
          case "f":
          {
            // float and decimal parse with the invariant culture, so "1.5" reads the same on every
            // device; int and long use the current culture.
            dic_float.Add(code, float.Parse(value, CultureInfo.InvariantCulture));
          }break;
          case "d":
          {
            dic_decimal.Add(code, decimal.Parse(value, CultureInfo.InvariantCulture));
          }break;
          case "s":
          {
            dic_string.Add(code, value);
          }break;
          case "b":
          {
            // Only "1" is true; "true" or any other text is false.
            dic_bool.Add(code, value=="1");
          }break;
          case "l":
          {
            dic_long.Add(code, long.Parse(value));
          }break;
        }
      }
    }

  }

  public static int getInt(string code)
  {
    if (!dic_int.ContainsKey(code))
    {
      return 0;
    }
    return dic_int[code];
  }

  public static float getFloat(string code)
  {
    if (!dic_float.ContainsKey(code))
    {
      return 0f;
    }
    return dic_float[code];
  }

  public static decimal getDecimal(string code)
  {
    if (!dic_decimal.ContainsKey(code))
    {
      return 0;
    }
    return dic_decimal[code];
  }

  public static string getStr(string code)
  {
    if (!dic_string.ContainsKey(code))
    {
      return string.Empty;
    }
    return dic_string[code];
  }

  public static bool getBool(string code)
  {
    if (!dic_bool.ContainsKey(code))
    {
      return false;
    }
    return dic_bool[code];
  }

  public static long getLong(string code)
  {
    if (!dic_long.ContainsKey(code))
    {
      // A missing long returns 1, whereas the other getters return zero, empty or false.
      return 1;
    }
    return dic_long[code];
  }
}
