/*
 * Parses the text once, on the first lookup: each line splits at its first '=' with key and value
 * trimmed, lines without a key are skipped, a repeated key keeps its last value, and an unknown
 * key throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from Resources/strings, one key=value a line.
/// </summary>
public static class Localization
{
    static Dictionary<string, string> strings;

    public static string getLocalizedString(string key)
    {
        if (strings == null)
        {
            strings = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("strings").text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                {
                    strings[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
        }
        return strings[key];
    }
}
