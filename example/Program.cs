// The start: loads a scene and runs the engine's frame loop on input lines read from standard
// input. The console stands in for screen and speakers.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>What each renderer showed at the last report: its material's name, or null while hidden.</summary>
    static readonly Dictionary<Renderer, string> pictures = new Dictionary<Renderer, string>();

    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadLevel(args.Length > 0 ? args[0] : "MainMenu");
        TakePictures();
        string line;
        while (!Engine.quitting && !string.IsNullOrWhiteSpace(line = Console.ReadLine()))
        {
            if (Run(line)) Report();
        }
    }

    /// <summary>
    /// Runs one input line, "frames [Axis=value ...] [Button ...] [Mouse=x,y]", with an
    /// underscore for a space in a name (Left_Bumper). Answers false for a line it cannot read.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        int frames = 0;
        var axes = new Dictionary<string, float>();
        var buttons = new List<string>();
        Vector3 mouse = Input.mousePosition;
        bool readable = words.Length > 0 && int.TryParse(words[0], out frames) && frames >= 0;
        for (int i = 1; readable && i < words.Length; i++)
        {
            string[] pair = words[i].Replace('_', ' ').Split('=');
            float value = 0, y = 0;
            if (pair.Length == 1) buttons.Add(pair[0]);
            else if (pair.Length != 2) readable = false;
            else if (pair[0] == "Mouse")
            {
                string[] xy = pair[1].Split(',');
                readable = xy.Length == 2 && Number(xy[0], out value) && Number(xy[1], out y);
                if (readable) mouse = new Vector3(value, y, 0);
            }
            else if (Number(pair[1], out value)) axes[pair[0]] = value;
            else readable = false;
        }
        if (!readable)
        {
            Console.WriteLine("cannot read line: " + line);
            return false;
        }
        Input.Set(axes, buttons);
        Input.mousePosition = mouse;
        for (int f = frames; f > 0 && !Engine.quitting; f--)
        {
            Engine.Frame();
            // A scene loaded at the end of this frame: its renderers are taken as built.
            if (Time.timeSinceLevelLoad == 0) TakePictures();
        }
        return true;
    }

    static bool Number(string s, out float value)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>The scene, the time, every shown text, the labels of the last frame and each renderer whose picture changed.</summary>
    public static void Report()
    {
        Console.WriteLine("== " + Application.loadedLevelName + "  time " + Time.time.ToString("0.000", CultureInfo.InvariantCulture));
        foreach (GameObject o in Engine.Objects)
        {
            TextMesh text = o.GetComponent<TextMesh>();
            if (text && o.renderer && o.renderer.enabled) Console.WriteLine("text " + o.name + ": " + text.text);
        }
        foreach (string label in Engine.Labels) Console.WriteLine("label " + label);
        Pictures(true);
    }

    static void TakePictures()
    {
        pictures.Clear();
        Pictures(false);
    }

    /// <summary>
    /// Notes what each renderer shows now, and with print says each change: shown with another
    /// material, or hidden. The copy that renderer.material makes of its material is no change.
    /// </summary>
    static void Pictures(bool print)
    {
        foreach (GameObject o in Engine.Objects)
        {
            Renderer r = o.renderer;
            if (!r) continue;
            string now = !r.enabled ? null : r.sharedMaterial ? r.sharedMaterial.name.Replace(" (Instance)", "") : "";
            string was;
            if (print && pictures.TryGetValue(r, out was) && was != now) Console.WriteLine(now == null ? "hidden " + o.name : "shown " + o.name + ": " + now);
            pictures[r] = now;
        }
    }
}
