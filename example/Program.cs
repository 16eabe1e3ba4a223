// The host: builds the scene, then does Unity's part, one command a line from standard input
// (frames, keys, touches, hits, pause, buttons), and prints what the player sees after each.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var scene = new Scene();
Console.WriteLine(scene.Status());
string line;
while ((line = Console.ReadLine()) != null) {
    string[] words = line.Split(default(char[]), StringSplitOptions.RemoveEmptyEntries);
    try {
        switch (words.Length == 0 ? "" : words[0]) {
            case "start": scene.level.GameStart(); break;
            case "run": scene.Run(int.Parse(words[1])); break;
            case "key": Input.axes["Horizontal"] = float.Parse(words[1]); break;
            case "platform": Application.platform = Enum.Parse<RuntimePlatform>(words[1]); break;
            case "touch":
                Input.touches.Clear();
                Input.touches.Add(new Touch {
                    phase = Enum.Parse<TouchPhase>(words[1]),
                    position = new Vector2(float.Parse(words[2]), float.Parse(words[3])),
                    deltaPosition = new Vector2(float.Parse(words[4]), float.Parse(words[5])),
                });
                break;
            case "release": Input.touches.Clear(); break;
            case "hit":
                if (!scene.Hit(Enum.Parse<PipeItemPool.ITEMTYPE>(words[1]))) Console.WriteLine("no item handed out");
                break;
            case "pause": scene.level.SendMessage("OnApplicationPause", true); break;
            case "resume": scene.level.SendMessage("OnApplicationPause", false); break;
            case "button": scene.button.ClickButton(); break;
            case "retry": scene.background.RetryProcess(); break;
            default: Console.WriteLine("unknown command: " + line); continue;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
        Console.WriteLine("bad command: " + line);
        continue;
    }
    Console.WriteLine(scene.Status());
}
