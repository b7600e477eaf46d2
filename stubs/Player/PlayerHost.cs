// Stand-in for the Unity player: loads the main scene, runs frames and turns typed commands into touches, clock time and Android's messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class PlayerHost
{
    const string HELP =
        "frames N | wait SECONDS | click PATH | select PATH VALUE | down PATH | up PATH | tap PATH\n" +
        "send OBJECT METHOD MESSAGE | pause | resume | focus | quit | show PATH | list PATH | help";

    /// <summary>
    /// A fresh game: the engine forgets everything, the game's singletons are cleared, the scene
    /// loads and one frame runs so that every Start has been called.
    /// </summary>
    public static void Start(string dataPath = null)
    {
        Engine.Reset();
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
    /// Runs one command line and returns what it shows (empty when it shows nothing).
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

    /// <summary>
    /// The commands that stand for the touch screen and Android; a frame follows each.
    /// </summary>
    static string Act(string command, string rest)
    {
        switch (command)
        {
            case "pause":
                Engine.Broadcast("OnApplicationPause", true);
                return "";
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Broadcast("OnApplicationFocus", true);
                return "";
            case "focus":
                Engine.Broadcast("OnApplicationFocus", true);
                return "";
            case "quit":
                Engine.Broadcast("OnApplicationQuit");
                return "";
            case "send":
                string[] parts = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2)
                {
                    return "usage: send OBJECT METHOD MESSAGE";
                }
                GameObject target = GameObject.Find(parts[0]);
                if (target == null)
                {
                    return "no object " + parts[0];
                }
                target.SendMessage(parts[1], parts.Length > 2 ? parts[2] : "");
                return "";
        }

        if (command != "click" && command != "select" && command != "down" && command != "up" && command != "tap")
        {
            return "unknown command: " + command + " (try help)";
        }
        string path = rest;
        string value = null;
        if (command == "select")
        {
            int space = rest.LastIndexOf(' ');
            path = space < 0 ? rest : rest.Substring(0, space);
            value = space < 0 ? "" : rest.Substring(space + 1);
        }
        GameObject go = FindPath(path);
        if (go == null)
        {
            return "no object " + path;
        }
        if (!go.activeInHierarchy)
        {
            return path + " is not active";
        }
        switch (command)
        {
            case "click":
                Button button = go.GetComponent<Button>();
                Toggle toggle = go.GetComponent<Toggle>();
                if (button != null)
                {
                    if (!button.interactable)
                    {
                        return path + " is not interactable";
                    }
                    button.onClick.Invoke();
                    return "";
                }
                if (toggle != null)
                {
                    toggle.isOn = true;
                    return "";
                }
                return path + " has no Button or Toggle";
            case "select":
                Dropdown dropdown = go.GetComponent<Dropdown>();
                if (dropdown == null)
                {
                    return path + " has no Dropdown";
                }
                dropdown.value = int.Parse(value);
                return "";
            case "tap":
                go.SendMessage("OnMouseDown");
                return "";
        }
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

    /// <summary>
    /// A hierarchy path from a root ("Canvas/TopPanel/CollectButton"); inactive objects count.
    /// Rows made from one prefab share a name, so "NAME[i]" picks the i-th child of that name
    /// (from 0), as `list` prints them.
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
        StringBuilder line = new StringBuilder(path + ":");
        line.Append(go.activeInHierarchy ? " active" : go.activeSelf ? " active (parent inactive)" : " inactive");
        Text text = go.GetComponent<Text>();
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (text != null || mesh != null)
        {
            string shown = text != null ? text.text : mesh.text;
            line.Append(" text=\"" + (shown ?? "").Replace("\n", "\\n") + "\"");
        }
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            line.Append(" value=" + slider.value.ToString("0.###", CultureInfo.InvariantCulture));
        }
        Dropdown dropdown = go.GetComponent<Dropdown>();
        if (dropdown != null)
        {
            line.Append(" value=" + dropdown.value);
        }
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            line.Append(" isOn=" + toggle.isOn);
        }
        Button button = go.GetComponent<Button>();
        if (button != null || toggle != null)
        {
            line.Append(" interactable=" + (button != null ? button.interactable : toggle.interactable));
        }
        return line.ToString();
    }

    static string List(string path)
    {
        GameObject go = FindPath(path);
        if (go == null)
        {
            return "no object " + path;
        }
        Transform parent = go.transform;
        List<string> lines = new List<string> { path + ": " + parent.childCount + " children" };
        Dictionary<string, int> seen = new Dictionary<string, int>();
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            int count = 0;
            for (int j = 0; j < parent.childCount; j++)
            {
                count += parent.GetChild(j).name == child.name ? 1 : 0;
            }
            seen.TryGetValue(child.name, out int index);
            seen[child.name] = index + 1;
            lines.Add("  " + child.name + (count > 1 ? "[" + index + "]" : "") + (child.activeSelf ? "" : " (inactive)"));
        }
        return string.Join("\n", lines);
    }
}
