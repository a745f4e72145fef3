// Stand-in for Easy Save 2 (not Easy Save itself): real saving of tagged values, each file a JSON
// object of tags under Application.persistentDataPath, so values survive a restart of the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    public static bool initialised;

    // "file?tag=name" gives the file's path and the tag (null when there is none).
    static string path(string identifier, out string tag)
    {
        int q = identifier.IndexOf("?tag=", StringComparison.Ordinal);
        tag = q < 0 ? null : identifier.Substring(q + 5);
        return Path.Combine(Application.persistentDataPath, q < 0 ? identifier : identifier.Substring(0, q));
    }

    static Dictionary<string, JsonElement> read(string file)
    {
        return File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
            : new Dictionary<string, JsonElement>();
    }

    public static void Save<T>(T data, string identifier)
    {
        string file = path(identifier, out string tag);
        var tags = read(file);
        tags[tag ?? ""] = JsonSerializer.SerializeToElement(data);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
        File.WriteAllText(file, JsonSerializer.Serialize(tags));
    }

    public static T Load<T>(string identifier)
    {
        string file = path(identifier, out string tag);
        return read(file)[tag ?? ""].Deserialize<T>();
    }

    public static T[] LoadArray<T>(string identifier) { return Load<T[]>(identifier); }
    public static List<T> LoadList<T>(string identifier) { return Load<List<T>>(identifier); }
    public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier) { return Load<Dictionary<TKey, TValue>>(identifier); }

    public static bool Exists(string identifier)
    {
        string file = path(identifier, out string tag);
        return File.Exists(file) && (tag == null || read(file).ContainsKey(tag));
    }

    /// <summary> Deletes a whole file, or only one tag of it. </summary>
    public static void Delete(string identifier)
    {
        string file = path(identifier, out string tag);
        if (!File.Exists(file)) return;
        if (tag == null) { File.Delete(file); return; }
        var tags = read(file);
        tags.Remove(tag);
        File.WriteAllText(file, JsonSerializer.Serialize(tags));
    }
}

public static class ES2TypeManager
{
    public static Dictionary<Type, ES2Type> types;
}

// Names ES2Init registers; the stand-in's saving does not need them.
public class ES2Type { }
public class ES2AutoSaveManager { }
public class ES2_Texture2D : ES2Type { }
public class ES2_BoneWeight : ES2Type { }
public class ES2_Bounds : ES2Type { }
public class ES2_Color : ES2Type { }
public class ES2_Color32 : ES2Type { }
public class ES2_DateTime : ES2Type { }
public class ES2_ES2AutoSaveManager : ES2Type { }
public class ES2_Enum : ES2Type { }
public class ES2_Gradient : ES2Type { }
public class ES2_GradientAlphaKey : ES2Type { }
public class ES2_GradientColorKey : ES2Type { }
public class ES2_Material : ES2Type { }
public class ES2_Matrix4x4 : ES2Type { }
public class ES2_Mesh : ES2Type { }
public class ES2_Quaternion : ES2Type { }
public class ES2_Rect : ES2Type { }
public class ES2_Sprite : ES2Type { }
public class ES2_Texture : ES2Type { }
public class ES2_Vector2 : ES2Type { }
public class ES2_Vector3 : ES2Type { }
public class ES2_Vector4 : ES2Type { }
public class ES2_BoxCollider : ES2Type { }
public class ES2_CapsuleCollider : ES2Type { }
public class ES2_MeshCollider : ES2Type { }
public class ES2_PolygonCollider2D : ES2Type { }
public class ES2_SkinnedMeshRenderer : ES2Type { }
public class ES2_SphereCollider : ES2Type { }
public class ES2_Transform : ES2Type { }
public class ES2_bool : ES2Type { }
public class ES2_byte : ES2Type { }
public class ES2_char : ES2Type { }
public class ES2_decimal : ES2Type { }
public class ES2_double : ES2Type { }
public class ES2_float : ES2Type { }
public class ES2_int : ES2Type { }
public class ES2_long : ES2Type { }
public class ES2_object : ES2Type { }
public class ES2_sbyte : ES2Type { }
public class ES2_short : ES2Type { }
public class ES2_string : ES2Type { }
public class ES2_uint : ES2Type { }
public class ES2_ulong : ES2Type { }
public class ES2_ushort : ES2Type { }
public class ES2UserType_UnityEngineCanvasRenderer : ES2Type { }
public class ES2UserType_UnityEngineLineRenderer : ES2Type { }
public class ES2UserType_UnityEngineRectTransform : ES2Type { }
public class ES2UserType_UnityEngineUIText : ES2Type { }
public class ES2_AudioClip : ES2Type { }
public class ES2_GameObject : ES2Type { }
