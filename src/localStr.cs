/*
 * Loads a localization table from a CSV resource, one row per language, and serves strings by
 * column code from the row chosen by languageNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class localStr : MonoBehaviour
{
    public static localStr instance;
    public static List<Dictionary<string,object>> ar_str;
    public static Dictionary<string,Dictionary<string, object>> dic_str;

    public static List<string> ar_lockItem;

    public static SystemLanguage systemLanguage;
    public static int languageNum;

    void Awake()
    {
        instance = GetComponent<localStr>();
        ar_str = CSVReader.Read("localStr");
        dic_str = new Dictionary<string, Dictionary<string, object>>();
        checkCountryNum();
    }

    /// <summary>
    /// Looks up code in the active language row and turns "/n" into line breaks; an unknown code
    /// returns "#none".
    /// </summary>
    public static string getStr(string code)
    {
        if(ar_str[languageNum].ContainsKey(code))
        {
            return ar_str[languageNum][code].ToString().Replace("/n", "\n");
        }
        return "#none";
    }

    /// <summary>
    /// A saved "lang" value of 0 or more overrides the system language. Otherwise Korean, English,
    /// Japanese and the two Chinese scripts map to rows 0, 1, 5, 6 and 7, and any other language
    /// falls back to row 1.
    /// </summary>
    public static void checkCountryNum()
    {
        systemLanguage = Application.systemLanguage;
        if(PlayerPrefs.GetInt("lang", -1) >= 0)
        {
            languageNum = PlayerPrefs.GetInt("lang", -1);
        }
        else
        {
            switch (systemLanguage)
            {
                case SystemLanguage.Korean:
                    languageNum = 0;
                    break;

                case SystemLanguage.English:
                    languageNum = 1;
                    break;

                case SystemLanguage.Japanese:
                    languageNum = 5;
                    break;

                case SystemLanguage.ChineseSimplified:
                    languageNum = 6;
                    break;

                case SystemLanguage.ChineseTraditional:
                    languageNum = 7;
                    break;

                default:
                    languageNum = 1;
                    break;
            }
        }
    }
}
