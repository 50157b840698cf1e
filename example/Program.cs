// The start: does the engine's part for the game's scripts. It loads the main menu, then reads one
// typed command a line (README.md lists them), runs the frames and prints what the game writes.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    var rest = string.Join(" ", words.Skip(1));
    try
    {
        switch (words[0])
        {
            case "click": Scenes.Click(rest); break;
            case "touch": Input.touches = words.Skip(1).Select(Finger).ToArray(); break;
            case "axis": Input.axes[string.Join(" ", words[1..^1])] = float.Parse(words[^1]); break;
            case "key": Input.keyHeld = words.Length > 1 ? Enum.Parse<KeyCode>(words[1]) : KeyCode.None; break;
            case "enter": Scenes.Enter(rest); break;
            case "wait": Engine.Run(float.Parse(rest)); break;
            case "show": Scenes.Show(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidOperationException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("can't do that: " + e.Message);
    }
}

// X,Y,PHASE: a finger at that pixel, in that phase.
static Touch Finger(string word)
{
    var parts = word.Split(',');
    return new Touch { position = new Vector2(float.Parse(parts[0]), float.Parse(parts[1])), phase = Enum.Parse<TouchPhase>(parts[2], true) };
}
