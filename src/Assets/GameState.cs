/*
 * Keeps global save data in static dictionaries: named flags, strings and integers, plus the scene
 * name and position of each of the four characters. The getters return false, an empty string or 0
 * for a missing key, so a missing key and a stored default read the same unless the matching
 * Exists method is checked. Storage.LoadState replaces the three named-value dictionaries with new
 * objects, so any reference cached elsewhere would go stale.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameState
{
    public static Dictionary<string, bool> Flags = new Dictionary<string, bool>();
    public static Dictionary<string, string> Strings = new Dictionary<string, string>();       
    public static Dictionary<string, int> Numbers = new Dictionary<string, int>();

    public static Dictionary<Players, string> Scenes = new Dictionary<Players, string>()
    {
        { Players.Dropsy, string.Empty },
        { Players.Eughh, string.Empty },
        { Players.Birdy, string.Empty },
        { Players.Mousy, string.Empty },
    };

    public static Dictionary<Players, Vector3> Positions = new Dictionary<Players, Vector3>()
    {
        { Players.Dropsy, Vector3.zero },
        { Players.Eughh, Vector3.zero },
        { Players.Birdy, Vector3.zero },
        { Players.Mousy, Vector3.zero },
    };

    public static bool IsLoading;

    /// <summary>
    /// Only the named values are emptied. Scenes, Positions and IsLoading keep their current
    /// contents.
    /// </summary>
    public static void Clear()
    {
        Flags.Clear();
        Strings.Clear();
        Numbers.Clear();
    }

    protected static void SetFlag(string name, bool value)
    {
        // The indexer adds a new key or overwrites an existing one, so setting a key twice never
        // throws.
        Flags[name] = value;
    }

    protected static bool GetFlag(string name)
    {
        // A flag that was never set reads as false, the same as one set to false. Use FlagExists
        // to tell the two apart.
        return Flags.ContainsKey(name) && Flags[name];
    }

    public static bool FlagExists(string name)
    {
        return Flags.ContainsKey(name);
    }

    public static void SetString(string name, string value)
    {
        Strings[name] = value;
    }

    public static string GetString(string name)
    {
        return Strings.ContainsKey(name) ? Strings[name] : string.Empty;
    }

    public static bool StringExists(string name)
    {
        return Strings.ContainsKey(name);
    }

    public static void SetNumber(string name, int value)
    {
        Numbers[name] = value;
    }

    public static int GetNumber(string name)
    {
        return Numbers.ContainsKey(name) ? Numbers[name] : 0;
    }

    public static bool NumberExists(string name)
    {
        return Numbers.ContainsKey(name);
    }
}
