using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Clears the stand-in, the game's static state and the prefs (in a temporary file) before each test.</summary>
public abstract class EngineTest : IDisposable
{
    static readonly FieldInfo[] constants = typeof(GameConstants).GetFields(BindingFlags.Static | BindingFlags.Public);
    static readonly object[] initial = constants.Select(f => f.GetValue(null)).ToArray();
    protected readonly string prefsFile = Path.GetTempFileName();

    protected EngineTest()
    {
        Host.Reset();
        File.WriteAllText(prefsFile, "");
        Host.UsePrefsFile(prefsFile);
        for (int i = 0; i < constants.Length; i++) if (!constants[i].IsLiteral && !constants[i].IsInitOnly) constants[i].SetValue(null, initial[i]);
    }

    public void Dispose()
    {
        Host.Reset();
        File.Delete(prefsFile);
    }

    /// <summary>A GameObject with the component, optionally under a parent.</summary>
    protected static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}
