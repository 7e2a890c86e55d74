using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the engine's scene loading does for a test: a fresh engine and save folder, objects built
/// with their serialized fields set before Awake, and reads of private state.
/// </summary>
public static class TestKit
{
    const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static string Reset()
    {
        Engine.Reset();
        string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", dataPath);
        ItemDB.userData = null;
        typeof(GlobalDataManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        return dataPath;
    }

    /// <summary>
    /// A fresh save with the given character chosen, as the title and select screens leave it.
    /// </summary>
    public static CharacterDB NewSave(KEY_CHARACTER_LIST character = KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE)
    {
        GlobalDataManager.GetInstance().Set_CharacterEnum = character;
        ItemDB.Set_Load();
        ItemDB.Init_CharBasicDataInsert();
        ItemDB.Init_CharacterStatTablePerLevel();
        return ItemDB.Get_CharacterDB();
    }

    /// <summary>
    /// A component on a new object whose fields are set before it wakes, as a scene's are.
    /// </summary>
    public static T Make<T>(string name, params object[] fields) where T : Component
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        T component = obj.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(component, (string)fields[i], fields[i + 1]);
        }
        obj.SetActive(true);
        return component;
    }

    /// <summary>
    /// The sound object every scene has: an AudioSource, and each clip named after its field.
    /// </summary>
    public static SoundMgr Sound()
    {
        GameObject soundObj = Obj("SoundMgr", false);
        soundObj.AddComponent<AudioSource>();
        SoundMgr sound = soundObj.AddComponent<SoundMgr>();
        foreach (FieldInfo field in typeof(SoundMgr).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(sound, new AudioClip(field.Name));
            }
        }
        soundObj.SetActive(true);
        return sound;
    }

    public static T Widget<T>(string name, bool active = true) where T : Component
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj.AddComponent<T>();
    }

    public static GameObject Obj(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    public static void Set(object target, string name, object value)
    {
        Field(target.GetType(), name).SetValue(target, value);
    }

    public static T Get<T>(object target, string name)
    {
        return (T)Field(target.GetType(), name).GetValue(target);
    }

    public static object Call(object target, string name, params object[] args)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length)
                {
                    return method.Invoke(target, args);
                }
            }
        }
        throw new MissingMethodException(target.GetType().Name, name);
    }

    static FieldInfo Field(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, AnyInstance | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                return field;
            }
        }
        throw new MissingFieldException(name);
    }

    /// <summary>
    /// Steps frames until the condition holds; fails after the given number of frames.
    /// </summary>
    public static void RunUntil(Func<bool> condition, int maxFrames = 600, float deltaTime = 1f / 60f)
    {
        for (int frame = 0; frame < maxFrames && !condition(); frame++)
        {
            Engine.Step(deltaTime);
        }
        Assert.True(condition(), "condition not reached in " + maxFrames + " frames");
    }

    public static void AssertNoErrors()
    {
        Assert.Empty(Engine.Exceptions);
    }
}
