// Stand-in for the Unity engine API (UnityEngine): Resources.Load (registered assets, text files, placeholder art), TextAsset and Texture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Load looks in registered assets, then its cache, then text files, then placeholder art. It
/// caches whatever it finds until Reset marks everything destroyed.
/// </summary>
public static class Resources
{
    static readonly Dictionary<string, Object> registered = new();
    static readonly Dictionary<string, Object> cache = new();

    // Host/tests: a GameObject registered here (with its hierarchy) becomes an asset, outside every scene.
    public static void Register(string path, Object asset)
    {
        GameObject go = asset as GameObject ?? (asset as Component)?.gameObject;
        if (go is not null)
        {
            Engine.MakeAsset(go);
        }
        registered[path] = asset;
    }

    public static Object Load(string path)
    {
        if (path == null)
        {
            return null;
        }
        if (registered.TryGetValue(path, out Object asset) || cache.TryGetValue(path, out asset))
        {
            return asset;
        }
        asset = (Object)LoadText(path) ?? Placeholder(path);
        if (asset is not null)
        {
            cache[path] = asset;
        }
        return asset;
    }

    public static T Load<T>(string path) where T : Object
    {
        Object asset = Load(path);
        if (asset is T found)
        {
            return found;
        }
        if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
        {
            return go.GetComponent(typeof(T)) as T;
        }
        return null;
    }

    // A file under Resources/ beside the assembly whose path without extension is `path` (case-insensitive).
    static TextAsset LoadText(string path)
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
        if (!Directory.Exists(dir))
        {
            return null;
        }
        string wanted = path.Replace('\\', '/').Trim('/');
        string file = Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories)
            .Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
            .OrderBy(f => f, StringComparer.Ordinal)
            .FirstOrDefault(f => string.Equals(Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/'), wanted, StringComparison.OrdinalIgnoreCase));
        if (file == null)
        {
            return null;
        }
        // Any matching file becomes a TextAsset whatever its extension, unlike Unity, which
        // imports only text and byte files as TextAsset.
        var text = new TextAsset(File.ReadAllText(file));
        text.name = Path.GetFileNameWithoutExtension(file);
        return text;
    }

    // Missing art: a blank object asset named after the last path segment.
    static GameObject Placeholder(string path)
    {
        if (!path.StartsWith("FBXModels/", StringComparison.Ordinal) && !path.StartsWith("Atlas/", StringComparison.Ordinal))
        {
            return null;
        }
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Engine.MakeAsset(go);
        return go;
    }

    internal static void Reset()
    {
        foreach (Object asset in registered.Values.Concat(cache.Values))
        {
            if (OwnerOf(asset) is GameObject go)
            {
                Engine.MarkDestroyed(go);
            }
            else
            {
                asset.destroyed = true;
            }
        }
        registered.Clear();
        cache.Clear();
    }

    static GameObject OwnerOf(Object o) => o as GameObject ?? (o as Component)?.gameObject;
}

public class TextAsset : Object
{
    public TextAsset(string text) => this.text = text;

    public string text { get; }
}

public class Texture : Object
{
}
