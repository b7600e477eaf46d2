// Stand-in for the Unity player: loads the main scene, runs frames and turns typed commands into touches, clock time and Android's messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class PlayerHost
{
    const string HELP =
        "frames N | wait SECONDS | click PATH | select PATH VALUE | down PATH | up PATH | tap PATH\n" +
        "send OBJECT METHOD MESSAGE | pause | resume | focus | quit | show PATH | list PATH | help\n" +
        "PATH: Root/Child/...; NAME[i] is the i-th child of that name, as list prints it";

    // The commands that stand for the touch screen, the clock's pauses and Android; a frame
    // follows each.
    static readonly HashSet<string> INPUT = new HashSet<string> { "pause", "resume", "focus", "quit", "send", "click", "select", "down", "up", "tap" };

    /// <summary>
    /// A fresh game on a screen of that size: the engine forgets everything, the game's
    /// singletons are cleared, the scene loads and one frame runs, so every Start has been called.
    /// </summary>
    public static void Start(string dataPath = null, int width = 1080, int height = 1920)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        GameMain.instance = null;
        GameMain.worldRoot = null;
        GameMain.uiMain = null;
        GameMain._uiAwardTip = null;
        GameController.instance = null;
        UnityADSClass.m_Instance = null;
        DeBug.m_OpenDeBug = false;
        if (dataPath != null)
        {
            Application.persistentDataPath = dataPath;
        }
        MainScene.Load();
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command line and returns what it shows (empty when it shows nothing). Input
    /// commands are followed by one frame.
    /// </summary>
    public static string Run(string commandLine)
    {
        string[] words = commandLine.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "frames":
                    return Frames(int.Parse(rest));
                case "wait":
                    return Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60));
                case "help":
                    return HELP;
                case "show":
                    return Show(rest);
                case "list":
                    return List(rest);
            }
            if (!INPUT.Contains(words[0]))
            {
                return "unknown command: " + words[0] + " (try help)";
            }
            string shown = Act(words[0], rest);
            Engine.Frame();
            return shown;
        }
        catch (FormatException)
        {
            return "bad number in: " + commandLine;
        }
        catch (Exception e)
        {
            return "exception: " + e;
        }
    }

    static string Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
        return "";
    }

    static string Act(string command, string rest)
    {
        switch (command)
        {
            case "pause":
            case "resume":
                Engine.Broadcast("OnApplicationPause", command == "pause");
                if (command == "resume")
                {
                    Engine.Broadcast("OnApplicationFocus", true);
                }
                return "";
            case "focus":
                Engine.Broadcast("OnApplicationFocus", true);
                return "";
            case "quit":
                Engine.Broadcast("OnApplicationQuit");
                return "";
            case "send":
                // UnitySendMessage(object, method, message): the message may hold spaces.
                string[] parts = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                GameObject receiver = parts.Length > 1 ? GameObject.Find(parts[0]) : null;
                if (receiver == null)
                {
                    return parts.Length > 1 ? "no object " + parts[0] : "usage: send OBJECT METHOD MESSAGE";
                }
                receiver.SendMessage(parts[1], parts.Length > 2 ? parts[2] : "");
                return "";
        }

        string path = rest;
        string value = "";
        if (command == "select" && rest.LastIndexOf(' ') > 0)
        {
            path = rest.Substring(0, rest.LastIndexOf(' '));
            value = rest.Substring(rest.LastIndexOf(' ') + 1);
        }
        GameObject go = FindPath(path);
        if (go == null || !go.activeInHierarchy)
        {
            return go == null ? "no object " + path : path + " is not active";
        }
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        switch (command)
        {
            case "click":
                if (button == null && toggle == null)
                {
                    return path + " has no Button or Toggle";
                }
                if (!go.GetComponent<Selectable>().interactable)
                {
                    return path + " is not interactable";
                }
                if (button != null)
                {
                    // A click here runs only onClick. In Unity a click goes through the pointer
                    // events, so other handlers on the object, such as EventTrigger PointerClick
                    // entries, also run; here they do not.
                    button.onClick.Invoke();
                }
                else
                {
                    // This always sets the toggle on. A click in Unity flips it, turning an on
                    // toggle off unless its group forbids that, so clicking an on toggle here
                    // changes nothing.
                    toggle.isOn = true;
                }
                return "";
            case "select":
                Dropdown dropdown = go.GetComponent<Dropdown>();
                if (dropdown != null)
                {
                    dropdown.value = int.Parse(value);
                }
                return dropdown != null ? "" : path + " has no Dropdown";
            case "tap":
                // Unity calls OnMouseDown only for a press over the object's collider and sends
                // OnMouseUp on release. Here OnMouseDown is sent straight to the object, with no
                // collider needed and no OnMouseUp.
                go.SendMessage("OnMouseDown");
                return "";
            default:
                EventTrigger trigger = go.GetComponent<EventTrigger>();
                if (trigger == null)
                {
                    return path + " has no EventTrigger";
                }
                PointerEventData pointer = new PointerEventData(EventSystem.current);
                if (command == "down")
                {
                    trigger.OnPointerDown(pointer);
                }
                else
                {
                    trigger.OnPointerUp(pointer);
                }
                return "";
        }
    }

    /// <summary>
    /// A hierarchy path from a root ("Canvas/TopPanel/CollectButton"); inactive objects count.
    /// Rows made from one prefab share a name, so "NAME[i]" is the i-th child of that name.
    /// </summary>
    static GameObject FindPath(string path)
    {
        string[] parts = path.Split('/');
        GameObject current = GameObject.Find(parts[0]);
        for (int p = 1; p < parts.Length && current != null; p++)
        {
            string name = parts[p];
            int wanted = 0;
            int open = name.LastIndexOf('[');
            if (name.EndsWith("]") && open > 0 && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out wanted))
            {
                name = name.Substring(0, open);
            }
            Transform parent = current.transform;
            current = null;
            for (int i = 0; i < parent.childCount && current == null; i++)
            {
                if (parent.GetChild(i).name == name && wanted-- == 0)
                {
                    current = parent.GetChild(i).gameObject;
                }
            }
        }
        return current;
    }

    static string Show(string path)
    {
        GameObject go = FindPath(path);
        if (go == null)
        {
            return "no object " + path;
        }
        string line = path + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "active (parent inactive)" : "inactive");
        Text text = go.GetComponent<Text>();
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (text != null || mesh != null)
        {
            line += " text=\"" + ((text != null ? text.text : mesh.text) ?? "").Replace("\n", "\\n") + "\"";
        }
        Slider slider = go.GetComponent<Slider>();
        Dropdown dropdown = go.GetComponent<Dropdown>();
        Toggle toggle = go.GetComponent<Toggle>();
        Selectable selectable = go.GetComponent<Selectable>();
        line += slider != null ? " value=" + slider.value.ToString("0.###", CultureInfo.InvariantCulture) : "";
        line += dropdown != null ? " value=" + dropdown.value : "";
        line += toggle != null ? " isOn=" + toggle.isOn : "";
        line += selectable != null ? " interactable=" + selectable.interactable : "";
        return line;
    }

    /// <summary>
    /// The children, each as the path segment that finds it.
    /// </summary>
    static string List(string path)
    {
        GameObject go = FindPath(path);
        if (go == null)
        {
            return "no object " + path;
        }
        Transform parent = go.transform;
        List<string> lines = new List<string> { path + ": " + parent.childCount + " children" };
        Dictionary<string, int> total = new Dictionary<string, int>();
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (Transform child in parent)
        {
            total[child.name] = total.GetValueOrDefault(child.name) + 1;
        }
        foreach (Transform child in parent)
        {
            int index = seen.GetValueOrDefault(child.name);
            seen[child.name] = index + 1;
            lines.Add("  " + child.name + (total[child.name] > 1 ? "[" + index + "]" : "") + (child.gameObject.activeSelf ? "" : " (inactive)"));
        }
        return string.Join("\n", lines);
    }
}
