// Stand-in for Easy Save 2 (ES2): a replacement that really saves and loads. An ES2 path is
// "file?tag=name" (other parameters are ignored); the file lies under Application.persistentDataPath (a rooted path is
// taken as it is) and holds a JSON object of tag -> value, values serialized with Newtonsoft.Json (no tag: the tag "").
// A path that names a folder is that folder for Exists and Delete.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2
{
    // keeps the file's other tags
    public static void Save<T>(T data, string identifier)
    {
        var (file, tag) = Parse(identifier);
        var content = Read(file) ?? new JObject();
        content[tag] = data == null ? JValue.CreateNull() : JToken.FromObject(data);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        var temp = file + ".tmp";
        File.WriteAllText(temp, content.ToString(Formatting.Indented));
        File.Move(temp, file, true);
    }

    // FileNotFoundException or KeyNotFoundException when there is none
    public static T Load<T>(string identifier)
    {
        var (file, tag) = Parse(identifier);
        var content = Read(file) ?? throw new FileNotFoundException("ES2: no file for " + identifier, file);
        if (!content.TryGetValue(tag, out var token)) throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + identifier);
        return token.ToObject<T>();
    }

    // with a tag: whether the file holds that tag
    public static bool Exists(string identifier)
    {
        var (file, tag) = Parse(identifier);
        if (tag.Length == 0) return File.Exists(file) || Directory.Exists(file);
        var content = Read(file);
        return content != null && content.ContainsKey(tag);
    }

    // with a tag: only that tag
    public static void Delete(string identifier)
    {
        var (file, tag) = Parse(identifier);
        if (tag.Length == 0)
        {
            if (File.Exists(file)) File.Delete(file);
            else if (Directory.Exists(file)) Directory.Delete(file, true);
            return;
        }
        var content = Read(file);
        if (content == null || !content.Remove(tag)) return;
        File.WriteAllText(file, content.ToString(Formatting.Indented));
    }

    static (string file, string tag) Parse(string identifier)
    {
        if (string.IsNullOrEmpty(identifier)) throw new ArgumentException("ES2: empty path");
        var q = identifier.IndexOf('?');
        var name = q < 0 ? identifier : identifier.Substring(0, q);
        var tag = "";
        if (q >= 0)
            foreach (var part in identifier.Substring(q + 1).Split('&'))
                if (part.StartsWith("tag=", StringComparison.Ordinal)) tag = Uri.UnescapeDataString(part.Substring(4));
        if (name.Length == 0) throw new ArgumentException("ES2: no file in path " + identifier);
        return (Path.GetFullPath(Path.Combine(Application.persistentDataPath, name)), tag);
    }

    static JObject Read(string file)
    {
        if (!File.Exists(file)) return null;
        return JObject.Parse(File.ReadAllText(file));
    }
}
