// The start: loads a scene and runs the engine's frame loop on input lines read from standard
// input. The console stands in for screen and speakers.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadLevel(args.Length > 0 ? args[0] : "MainMenu");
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
        for (int f = frames; f > 0 && !Engine.quitting; f--) Engine.Frame();
        return true;
    }

    static bool Number(string s, out float value)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>The scene, the time, every shown text and the labels of the last frame.</summary>
    public static void Report()
    {
        Console.WriteLine("== " + Application.loadedLevelName + "  time " + Time.time.ToString("0.000", CultureInfo.InvariantCulture));
        foreach (GameObject o in Engine.Objects)
        {
            TextMesh text = o.GetComponent<TextMesh>();
            if (text && o.renderer && o.renderer.enabled) Console.WriteLine("text " + o.name + ": " + text.text);
        }
        foreach (string label in Engine.Labels) Console.WriteLine("label " + label);
    }
}
