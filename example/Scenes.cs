// The host's part: the scenes the game names, built as the engine would load them. Engine scenes
// are not written; each builder makes the objects its scene holds and wires their public fields
// the way the scene does. Builders are found by their [Scene] attribute; the tests use the same ones.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class SceneAttribute : Attribute
{
    public readonly string name;
    public SceneAttribute(string name) { this.name = name; }
}

public static partial class Scenes
{
    /// <summary>A fresh engine (empty PlayerPrefs) that knows every scene.</summary>
    public static void Boot()
    {
        EngineHost.Reset();
        foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static))
            foreach (SceneAttribute a in m.GetCustomAttributes<SceneAttribute>())
                EngineHost.RegisterScene(a.name, () => m.Invoke(null, null));
    }

    /// <summary>Loads a scene the way the game does, then runs its first frame.</summary>
    public static void Load(string name)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        EngineHost.Step();
    }

    public static GameObject Go(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component =>
        Go(name, parent, typeof(RectTransform)).AddComponent<T>();

    public static Text Label(string name, Transform parent = null, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Button Button(string name, UnityAction onClick, Transform parent = null)
    {
        Button b = Add<Button>(name, parent);
        if (onClick != null) b.onClick.AddListener(onClick);
        Add<Text>("Text", b.transform);
        return b;
    }

    /// <summary>The scene's main camera, with the image effects named.</summary>
    public static Camera MainCamera(Transform parent = null, params Type[] effects)
    {
        GameObject go = Go("Main Camera", parent, effects);
        go.tag = "MainCamera";
        go.AddComponent<AudioListener>();
        return go.AddComponent<Camera>();
    }
}
