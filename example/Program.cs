// The host's part: runs the player loop over the scene and takes the user's taps from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Assets.FenvilorLib.Unity3D.Application;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Build().SetActive(true);
        Engine.Frame();
        Console.Write(ScreenText());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Do(line);
            Console.Write(ScreenText());
        }
    }

    /// <summary>
    /// One line of input: seconds to wait, "back" for the device's back key, or the path of an object to tap.
    /// Runs at least one frame.
    /// </summary>
    public static void Do(string line)
    {
        float seconds;
        line = line.Trim();
        if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Engine.Run(seconds);
            return;
        }
        if (line == "back")
        {
            ApplicationBase.NavigationController.GoBack();
        }
        else if (line.Length > 0)
        {
            Tap(line);
        }
        Engine.Frame();
    }

    private static GameObject Root
    {
        get { return Engine.Roots.First(root => root.name == "App"); }
    }

    /// <summary>
    /// Names from the root joined by '/'; a child may also be named by its index.
    /// </summary>
    public static GameObject Find(string path)
    {
        var current = Root.transform;
        foreach (var part in path.Split('/'))
        {
            int index;
            current = int.TryParse(part, out index) && index < current.childCount ? current.GetChild(index) : current.Find(part);
            if (current == null)
            {
                return null;
            }
        }
        return current.gameObject;
    }

    /// <summary>
    /// As NGUI's raycast would, a tap reaches only an active object whose collider, if any, is enabled.
    /// </summary>
    private static void Tap(string path)
    {
        var target = Find(path);
        var collider = target == null ? null : target.GetComponent<Collider>();
        if (target == null || !target.activeInHierarchy || (collider != null && !collider.enabled))
        {
            Console.WriteLine("(nothing to tap at " + path + ")");
            return;
        }
        target.SendMessage("OnClick");
    }

    /// <summary>
    /// The current page and, by path, what each visible part shows: a label's text, a sprite's name (and a grey
    /// tint), a texture's picture or that it is blank, a toggle that is on.
    /// </summary>
    public static string ScreenText()
    {
        var root = Root;
        var text = new StringBuilder("== " + ApplicationBase.NavigationController.CurrentPage.name + "\n");
        foreach (var part in root.GetComponentsInChildren<MonoBehaviour>())
        {
            var shown = Shown(part);
            if (shown != null && part.enabled)
            {
                var path = part.name;
                for (var t = part.transform.parent; t != root.transform; t = t.parent)
                {
                    path = t.name + "/" + path;
                }
                text.Append("  " + path + ": " + shown + "\n");
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// What the screen shows of a part, or null when it shows nothing: unnamed, untinted sprites and toggles that
    /// are off are left out.
    /// </summary>
    private static string Shown(MonoBehaviour part)
    {
        var label = part as UILabel;
        if (label != null)
        {
            return label.text;
        }
        var sprite = part as UISprite;
        if (sprite != null && (!string.IsNullOrEmpty(sprite.spriteName) || sprite.color == Color.gray))
        {
            return ("[sprite " + sprite.spriteName).TrimEnd() + (sprite.color == Color.gray ? ", grey" : "") + "]";
        }
        var texture = part as UITexture;
        if (texture != null)
        {
            return "[picture " + (texture.mainTexture == null ? "blank" : texture.mainTexture.name) + "]";
        }
        var toggle = part as UIToggle;
        return toggle != null && toggle.value ? "[on]" : null;
    }
}
