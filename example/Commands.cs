// The player's input and the engine's physics as typed commands (see README.md), and a look at the
// active UI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0] + "/" + w.Length)
        {
            case "frames/2": Engine.Frames(int.Parse(w[1])); break;
            case "tap/2": Tap(w[1]); break;
            case "touch/2":
                Engine.fingerDown = true;
                Engine.fingerPosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture) * UnityEngine.Screen.width, UnityEngine.Screen.height / 2f, 0);
                break;
            case "lift/1": Engine.fingerDown = false; break;
            case "key/2": Engine.ReleaseKey(Enum.Parse<KeyCode>(w[1])); break;
            case "enter/3": Touch(w[1], w[2], "OnTriggerEnter"); break;
            case "exit/3": Touch(w[1], w[2], "OnTriggerExit"); break;
            case "ads/2": MarReceive.Instance.videoFlag = w[1] == "on"; break;
            case "screen/1": Console.Write(Screen()); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>NAME or NAME#k: the k-th active object of that name in hierarchy order, "(Clone)" ignored.</summary>
    public static GameObject Find(string name)
    {
        string[] p = name.Split('#');
        int k = p.Length > 1 ? int.Parse(p[1]) : 0;
        var found = new List<GameObject>();
        foreach (GameObject root in Engine.Roots) Collect(root.transform, p[0], found);
        if (k < found.Count) return found[k];
        Console.WriteLine("no active " + name);
        return null;
    }

    static void Collect(Transform t, string name, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf) return;
        if (t.name.Replace("(Clone)", "") == name) found.Add(t.gameObject);
        foreach (Transform c in t) Collect(c, name, found);
    }

    static void Tap(string name)
    {
        GameObject g = Find(name);
        if (g == null) return;
        Image image = g.GetComponent<Image>();
        if (image != null && !image.raycastTarget) { Console.WriteLine(name + " takes no taps"); return; }
        g.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
        g.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
        Button b = g.GetComponent<Button>();
        if (b != null && b.interactable) b.onClick.Invoke();
    }

    static void Touch(string a, string b, string message)
    {
        GameObject ga = Find(a), gb = Find(b);
        if (ga == null || gb == null) return;
        Collider ca = ga.GetComponent<Collider>(), cb = gb.GetComponent<Collider>();
        if (ca == null || cb == null || !ca.enabled || !cb.enabled) { Console.WriteLine((ca == null || !ca.enabled ? a : b) + " has no enabled collider: no contact"); return; }
        ga.SendMessage(message, cb);
        gb.SendMessage(message, ca);
    }

    public static string Screen()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in Engine.Roots)
            if (root.GetComponent<scr_Player>() != null)
                sb.AppendLine("Player at " + V(root.transform.position) + ", scale " + V(root.transform.localScale));
        foreach (GameObject root in Engine.Roots) Canvases(root.transform, sb);
        return sb.ToString();
    }

    static string V(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);

    /// <summary>Every active Canvas, a root one or one in the world such as a cup's label.</summary>
    static void Canvases(Transform t, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        if (t.GetComponent<Canvas>() != null) { Print(t, 0, sb); return; }
        foreach (Transform c in t) Canvases(c, sb);
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        Text text = t.GetComponent<Text>();
        sb.Append(new string(' ', depth * 2)).Append(t.name).AppendLine(text != null ? ": " + text.text : "");
        foreach (Transform c in t) Print(c, depth + 1, sb);
    }
}
