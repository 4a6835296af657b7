using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the scenes and prefabs, loads the Menu scene and carries out typed
/// commands, one a line.
/// </summary>
public static class Host
{
    static bool s_Registered;

    /// <summary>Clears the engine and loads the Menu scene, as the player starts the game.</summary>
    public static void Start()
    {
        if (!s_Registered)
        {
            Scenes.Register();
            s_Registered = true;
        }
        Engine.Reset();
        Engine.LoadScene("Menu");
        Engine.Frame();
    }

    /// <summary>Carries out one command; what it prints goes to output.</summary>
    public static void Execute(string line, Action<string> output)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Engine.RunStarts();
        switch (w[0])
        {
            case "tap": Tap(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            case "wait": Engine.Run(Number(w[1])); return;
            case "key": Input.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
            case "axis":
                Input.SetAxis("Horizontal", Number(w[1]));
                Input.SetAxis("Vertical", Number(w[2]));
                break;
            case "drag": Drag(w[1], new Vector2(Number(w[2]), Number(w[3]))); break;
            case "release": Release(w[1]); break;
            case "slide": Find(w[1]).GetComponent<Slider>().value = Number(w[2]); break;
            case "show":
                foreach (string text in VisibleTexts()) output(text);
                return;
            default: throw new ArgumentException("unknown command: " + w[0]);
        }
        Engine.Frame();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The active object of that name (or its clone); "name:2" picks the third of several.</summary>
    public static GameObject Find(string name)
    {
        int index = 0;
        int colon = name.LastIndexOf(':');
        if (colon > 0)
        {
            index = int.Parse(name.Substring(colon + 1));
            name = name.Substring(0, colon);
        }
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            if ((go.name == name || go.name == name + "(Clone)") && index-- == 0) return go;
        throw new ArgumentException("no active object named " + name);
    }

    /// <summary>A button press: the method of that name on one of the object's scripts.</summary>
    public static void Tap(string name, string method, string arg = null)
    {
        foreach (MonoBehaviour mb in Find(name).GetComponents<MonoBehaviour>())
            foreach (MethodInfo m in mb.GetType().GetMethods())
                if (m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))
                {
                    object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                    m.Invoke(mb, args);
                    return;
                }
        throw new ArgumentException(name + " has no method " + method);
    }

    /// <summary>A pointer on a joystick, offset from its centre.</summary>
    public static void Drag(string joystick, Vector2 offset)
    {
        VirtualJoystick stick = Find(joystick).GetComponent<VirtualJoystick>();
        stick.OnDrag(new PointerEventData { position = (Vector2)stick.transform.position + offset });
    }

    public static void Release(string joystick)
    {
        Find(joystick).GetComponent<VirtualJoystick>().OnPointerUp(new PointerEventData());
    }

    /// <summary>The scene's name, then each visible text as "object: text".</summary>
    public static List<string> VisibleTexts()
    {
        List<string> list = new List<string> { "[" + Engine.activeScene + "]" };
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (t.enabled && !string.IsNullOrEmpty(t.text)) list.Add("  " + t.name + ": " + t.text.Replace("\n", " "));
        return list;
    }
}
