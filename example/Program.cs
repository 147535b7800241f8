using System;
using UnityEngine;

// Starts the game and plays it with typed commands, one a line, printing the screen after each:
// begin, level N, next, retry, reset, back, menu, vibrate (a button of that name on the panel that
// shows), touch X Y, drag X1 Y1 X2 Y2 ..., and quit.
var scene = ExampleScene.Load();
Console.Write(scene.Render());
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "quit")
    {
        break;
    }
    Console.WriteLine("> " + line.Trim());
    if (words[0] == "level" && words.Length == 2)
    {
        scene.PressLevel(words[1]);
    }
    else if ((words[0] == "touch" || words[0] == "drag") && words.Length % 2 == 1 && words.Length > 1)
    {
        var points = new Vector2[words.Length / 2];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = new Vector2(float.Parse(words[2 * i + 1]), float.Parse(words[2 * i + 2]));
        }
        scene.Drag(points);
    }
    else if (!scene.Press(words[0]))
    {
        Console.WriteLine("(no button " + words[0] + " shows)");
    }
    if (Handheld.vibrations > 0)
    {
        Console.WriteLine("(the phone vibrated)");
        Handheld.vibrations = 0;
    }
    Console.Write(scene.Render());
}
