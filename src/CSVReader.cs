/*
 * Walks the text once, char by char: quoted marks being inside quotes, empty marks a line with
 * nothing seen yet, and each finished line is kept as a list of strings until the first line
 * supplies the dictionary keys.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a CSV table from Resources. The first line holds the keys and every later non-empty line
/// becomes one row of string values; missing trailing cells are empty strings. Quoted fields may
/// hold commas, line breaks and doubled quotes.
/// </summary>
public class CSVReader
{
  public static List<Dictionary<string, object>> Read(string file)
  {
    TextAsset data = Resources.Load(file, typeof(TextAsset)) as TextAsset;
    string text = data.text;
    List<List<string>> lines = new List<List<string>>();
    List<string> fields = new List<string>();
    StringBuilder cell = new StringBuilder();
    bool quoted = false;
    bool empty = true;
    int i = 0;
    // A leading byte order mark is skipped so it does not end up in the first key.
    if (text.Length > 0 && text[0] == '\uFEFF')
    {
      i = 1;
    }
    for (; i < text.Length; i++)
    {
      char c = text[i];
      if (quoted)
      {
        if (c != '"')
        {
          cell.Append(c);
        }
        else if (i + 1 < text.Length && text[i + 1] == '"')
        {
          cell.Append('"');
          i++;
        }
        else
        {
          quoted = false;
        }
      }
      else if (c == '"' && cell.Length == 0)
      {
        // A quote opens quoting only at the start of a cell, so in "a"b" the quote is kept as
        // text.
        quoted = true;
        empty = false;
      }
      else if (c == ',')
      {
        fields.Add(cell.ToString());
        cell.Length = 0;
        empty = false;
      }
      else if (c == '\r' || c == '\n')
      {
        // CR LF counts as one break rather than two.
        if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
        {
          i++;
        }
        // Blank lines add no row, while a line of only commas does, since a comma clears empty.
        if (!empty)
        {
          fields.Add(cell.ToString());
          lines.Add(fields);
          fields = new List<string>();
        }
        cell.Length = 0;
        empty = true;
      }
      else
      {
        cell.Append(c);
        empty = false;
      }
    }
    if (!empty)
    {
      fields.Add(cell.ToString());
      lines.Add(fields);
    }

    List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
    for (int n = 1; n < lines.Count; n++)
    {
      Dictionary<string, object> row = new Dictionary<string, object>();
      for (int k = 0; k < lines[0].Count; k++)
      {
        // Cells past the header count are dropped; with a duplicate key the later column wins, so
        // keys "a,a" and row "1,2" give a = "2".
        row[lines[0][k]] = k < lines[n].Count ? lines[n][k] : "";
      }
      list.Add(row);
    }
    return list;
  }
}
