using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene with no saved prefs, and reads what the scripts print.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UIController.BackFromGame = false;
        LogoAnim.OnAnimDone = false;
        Console.SetOut(log);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>A GameObject as the scene holds it, optionally under a parent, tagged and inactive.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null)
            g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>Adds a component and returns it.</summary>
    protected static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    /// <summary>The GameManager and the UIController that GameManager.Start looks up.</summary>
    protected static GameManager Manager()
    {
        Add<UIController>(Obj("UIController"));
        var gm = Add<GameManager>(Obj("GameManager"));
        return gm;
    }
}
