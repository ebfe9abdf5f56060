// Stand-in for Easy Save 2: each key is kept in a text file under Application.persistentDataPath.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
    static string PathOf(string key)
    {
        return Path.Combine(Application.persistentDataPath, key + ".es2");
    }

    static T Parse<T>(string text)
    {
        return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string key)
    {
        return File.Exists(PathOf(key));
    }

    public static void Save<T>(T data, string key)
    {
        File.WriteAllText(PathOf(key), Convert.ToString(data, CultureInfo.InvariantCulture));
    }

    public static void Save<T>(T[] data, string key)
    {
        // Elements are joined by semicolons, so empty strings, or strings containing a semicolon,
        // load back changed, unlike in Easy Save.
        File.WriteAllText(PathOf(key), string.Join(";", data.Select(d => Convert.ToString(d, CultureInfo.InvariantCulture))));
    }

    public static T Load<T>(string key)
    {
        return Parse<T>(File.ReadAllText(PathOf(key)));
    }

    public static T[] LoadArray<T>(string key)
    {
        return File.ReadAllText(PathOf(key)).Split(';', StringSplitOptions.RemoveEmptyEntries).Select(Parse<T>).ToArray();
    }
}
