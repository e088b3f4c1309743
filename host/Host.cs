/*
 * The example that does Unity's part and no more: starts the engine stand-in, builds each of the
 * four scenes from its description (Scenes), loads scene 0 as a phone does at launch, then runs
 * frames of 1/30 s and reads commands, one a line, from standard input:
 *   wait <seconds> | click <path> | key <KeyCode> | touch down|move|up <x> <y> | pause | resume
 *   gui <text> | show [path] | quit
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
    public static int Main(string[] args)
    {
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Command(line));
        }
        return 0;
    }

    /* A fresh engine with the scene descriptions registered, on scene 0. */
    public static void Start()
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        Engine.MadeOnDemand = Scenes.IsEngineOrNgui;
        Engine.LoadScene(0);
    }

    /* Runs one command and returns what it prints. */
    public static string Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return "";
        }
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                return "";
            case "click":
                GameObject go = Engine.Find(rest);
                if (!Engine.Click(go))
                {
                    return "no active object at " + rest + "\n";
                }
                Engine.Frame();
                return "";
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                Engine.Frame();
                return "";
            case "touch":
                string[] t = rest.Split(' ');
                int phase = Array.IndexOf(new[] { "down", "move", "up" }, t[0]);
                Engine.Pointer(phase, float.Parse(t[1], CultureInfo.InvariantCulture), float.Parse(t[2], CultureInfo.InvariantCulture));
                Engine.Frame();
                return "";
            case "pause":
            case "resume":
                Engine.Pause(words[0] == "pause");
                Engine.Frame();
                return "";
            case "gui":
                Engine.PressGui(rest);
                Engine.Frame();
                return "";
            case "show":
                return Show(rest);
            case "quit":
                Engine.QuitRequested = true;
                return "";
        }
        return "unknown command: " + line + "\n";
    }

    /* Each active object under path (all scene roots when empty), with its enabled labels and sprites. */
    public static string Show(string path)
    {
        StringBuilder sb = new StringBuilder();
        if (path.Length == 0)
        {
            foreach (GameObject root in Engine.Roots)
            {
                Show(root.transform, 0, sb);
            }
        }
        else
        {
            GameObject go = Engine.Find(path);
            if (go == null)
            {
                return "no object at " + path + "\n";
            }
            Show(go.transform, 0, sb);
        }
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        sb.Append(' ', depth * 2).Append(t.name);
        foreach (UIWidget w in t.gameObject.GetComponents<UIWidget>())
        {
            if (!w.enabled)
            {
                continue;
            }
            if (w is UILabel)
            {
                sb.Append(" \"").Append(((UILabel)w).text).Append('"');
            }
            else if (w is UISprite)
            {
                sb.Append(" [").Append(((UISprite)w).spriteName).Append(']');
            }
            else if (w is UITexture && ((UITexture)w).mainTexture != null)
            {
                sb.Append(" {").Append(((UITexture)w).mainTexture.name).Append('}');
            }
        }
        foreach (UIButton button in t.gameObject.GetComponents<UIButton>())
        {
            if (!button.isEnabled)
            {
                sb.Append(" (disabled)");
            }
        }
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1, sb);
        }
    }
}
