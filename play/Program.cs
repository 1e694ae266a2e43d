using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part of booting the game, then reads typed input lines (wait, key,
/// press, release, click, hover, set, screen, quit) and runs the player loop.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null && Execute(line, Console.Out))
        {
        }
        return 0;
    }

    /// <summary>Registers the scenes, runs the [RuntimeInitializeOnLoadMethod] methods as Unity does, and loads the first scene.</summary>
    public static void Boot()
    {
        Scenes.Register();
        RunInitializers(t => t != RuntimeInitializeLoadType.AfterSceneLoad);
        SceneManager.LoadScene(Scenes.First);
        RunInitializers(t => t == RuntimeInitializeLoadType.AfterSceneLoad);
    }

    static void RunInitializers(Func<RuntimeInitializeLoadType, bool> when)
    {
        var methods = typeof(MonoBehaviour).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
            .Where(x => x.a != null && when(x.a.loadType))
            .OrderByDescending(x => x.a.loadType);
        foreach (var (m, _) in methods)
            m.Invoke(null, null);
    }

    /// <summary>Carries out one typed input line; false once the program should end.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        int hash = line.IndexOf('#');
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "key":
                Key(arg);
                break;
            case "press":
            case "release":
                Hold(arg, words[0] == "press");
                break;
            case "click":
                Click(arg, true);
                break;
            case "hover":
                Click(arg, false);
                break;
            case "set":
                Set(arg);
                break;
            case "screen":
                foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
                    output.WriteLine(text.gameObject.name + ": " + text.text);
                break;
            case "quit":
                return false;
            default:
                Debug.LogError("Unknown input: " + line);
                break;
        }
        return !Application.hasQuit;
    }

    static InputAction Action(string name) => InputManager.inputActions.asset.FindAction(name);

    /// <summary>Presses and releases an action, with a value where one is given (e.g. "ZoomCamera -1").</summary>
    static void Key(string arg)
    {
        string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = parts[0];
        InputAction action = Action(name);
        if (action == null)
        {
            Debug.LogError("No such action: " + name);
            return;
        }
        action.Press(parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : null);
        Engine.Frame();
        action.Release();
        Engine.Frame();
    }

    /// <summary>Holds an action's button down, or lets it go; the pointer may move in between (a drag).</summary>
    static void Hold(string name, bool down)
    {
        InputAction action = Action(name);
        if (action == null)
        {
            Debug.LogError("No such action: " + name);
            return;
        }
        if (down)
            action.Press();
        else
            action.Release();
        Engine.Frame();
    }

    /// <summary>The active object "NAME" or "NAME @N" (the Nth of that name from 1, in hierarchy order), else null with an error.</summary>
    static GameObject Find(string arg)
    {
        int at = arg.LastIndexOf(" @");
        int n = 1;
        string name = at >= 0 && int.TryParse(arg.Substring(at + 2), out n) ? arg.Substring(0, at).TrimEnd() : arg;
        GameObject target = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(Tree)
            .Select(t => t.gameObject).Where(g => g.name == name && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        if (target == null)
            Debug.LogError("No active object named " + arg);
        return target;
    }

    static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(Tree));

    /// <summary>Calls a handler as the event system does: an exception is logged and input goes on.</summary>
    static void Handle(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>Sets the value of a Slider (a number), TMP_Dropdown (an option index) or Toggle (true/false), raising its change event.</summary>
    static void Set(string arg)
    {
        int space = arg.LastIndexOf(' ');
        GameObject target = space > 0 ? Find(arg.Substring(0, space)) : null;
        if (target == null)
            return;
        string value = arg.Substring(space + 1);
        if (target.TryGetComponent(out Slider slider))
            Handle(() => slider.value = float.Parse(value, CultureInfo.InvariantCulture));
        else if (target.TryGetComponent(out TMP_Dropdown dropdown))
            Handle(() => dropdown.value = int.Parse(value, CultureInfo.InvariantCulture));
        else if (target.TryGetComponent(out Toggle toggle))
            Handle(() => toggle.isOn = bool.Parse(value));
        else
            Debug.LogError("No Slider, TMP_Dropdown or Toggle on " + target.name);
        Engine.Frame();
    }

    static GameObject hovered;

    static void Click(string name, bool click)
    {
        GameObject target = Find(name);
        if (target == null)
            return;
        var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerEnter = target };
        bool ui = target.transform is RectTransform;
        if (ui)
        {
            if (hovered != null && hovered != target)
                foreach (var h in hovered.GetComponents<IPointerExitHandler>())
                    Handle(() => h.OnPointerExit(data));
            if (hovered != target)
                foreach (var h in target.GetComponents<IPointerEnterHandler>())
                    Handle(() => h.OnPointerEnter(data));
            hovered = target;
            if (click)
                foreach (var h in target.GetComponents<IPointerClickHandler>())
                    Handle(() => h.OnPointerClick(data));
        }
        else
        {
            Mouse.current.position.value = Camera.main.WorldToScreenPoint(target.transform.position);
            if (click)
                Action("Click")?.Trigger();
        }
        Engine.Frame();
    }
}
