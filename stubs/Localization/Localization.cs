// Stand-in for the localization plugin (global Localization): key -> text for the current language,
// from the table data/localization.csv (first line "key,<Language1>,<Language2>,...", then one
// line a key). The chosen language is kept in PlayerPrefs; the first language of the table is the
// default. A key the table lacks gives the key itself; an empty cell gives the first language's text.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    private const string LanguagePrefKey = "Language";
    private const string TableName = "localization";

    private static List<string> languages;
    private static Dictionary<string, string[]> table;

    public static string language
    {
        get
        {
            Load();
            return PlayerPrefs.GetString(LanguagePrefKey, languages.Count > 0 ? languages[0] : string.Empty);
        }
        set
        {
            PlayerPrefs.SetString(LanguagePrefKey, value);
        }
    }

    public static string Get(string key)
    {
        return Get(key, language);
    }

    // The text in the given language (looked up by the enum value's name).
    public static string Get(string key, Enum lang)
    {
        return Get(key, lang.ToString());
    }

    private static string Get(string key, string lang)
    {
        Load();
        string[] texts;
        if (key == null || !table.TryGetValue(key, out texts))
            return key;
        int column = languages.IndexOf(lang);
        if (column >= 0 && column < texts.Length && !string.IsNullOrEmpty(texts[column]))
            return texts[column];
        return texts.Length > 0 && !string.IsNullOrEmpty(texts[0]) ? texts[0] : key;
    }

    private static void Load()
    {
        if (table != null)
            return;
        languages = new List<string>();
        table = new Dictionary<string, string[]>();
        string csv = ReadTable();
        if (csv == null)
        {
            Debug.LogWarning("Localization: no " + TableName + ".csv table found");
            return;
        }
        List<List<string>> rows = ParseCsv(csv);
        if (rows.Count == 0)
            return;
        for (int i = 1; i < rows[0].Count; i++)
            languages.Add(rows[0][i].Trim());
        for (int r = 1; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            if (row.Count == 0 || string.IsNullOrEmpty(row[0]))
                continue;
            string[] texts = new string[Math.Max(row.Count - 1, 0)];
            row.CopyTo(1, texts, 0, texts.Length);
            table[row[0].Trim()] = texts;
        }
    }

    private static string ReadTable()
    {
        TextAsset asset = Resources.Load<TextAsset>(TableName);
        return asset != null ? asset.text : null;
    }

    // Comma-separated fields; a field in double quotes may hold commas, line breaks and "" for a quote.
    private static List<List<string>> ParseCsv(string csv)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < csv.Length; i++)
        {
            char c = csv[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                    quoted = false;
                else
                    field.Append(c);
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                row.Add(field.ToString());
                field.Length = 0;
            }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n')
                    i++;
                row.Add(field.ToString());
                field.Length = 0;
                if (row.Count > 1 || row[0].Length > 0)
                    rows.Add(row);
                row = new List<string>();
            }
            else
                field.Append(c);
        }
        if (field.Length > 0 || row.Count > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }
        return rows;
    }
}
