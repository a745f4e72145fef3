// The host's part: starts the game the way Unity would (builds and loads the scene, runs frames
// at Application.targetFrameRate on the game clock) and reads a person's commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game
{
    /// <summary> Builds and loads the scene with the save folder and the device's reachability. </summary>
    public Game(string saveFolder, bool online)
    {
        Host.reset();
        Application.persistentDataPath = saveFolder;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        SceneBuilder.build();
        Host.load();
    }

    public bool ended { get; private set; }

    /// <summary>
    /// An active object by name, or by a path suffix such as Pzl03/Box02: the last part is its
    /// name, the others names of its ancestors in that order.
    /// </summary>
    public GameObject find(string name)
    {
        var parts = name.Split('/');
        return Host.allObjects().FirstOrDefault(go => go.name == parts[parts.Length - 1] && ancestorsMatch(go.transform.parent, parts, parts.Length - 2));
    }

    static bool ancestorsMatch(Transform t, string[] parts, int i)
    {
        for (; i >= 0 && t != null; t = t.parent)
            if (t.name == parts[i]) i--;
        return i < 0;
    }

    /// <summary> Runs one command, then a frame (or, for wait, that much game time); returns what it prints. </summary>
    public string run(string line)
    {
        var args = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0) return "";
        string output = "";
        GameObject target = null;
        if (args.Length > 1 && args[0] != "wait")
        {
            target = find(args[1]);
            if (target == null) return "no active object " + args[1] + "\n";
        }
        var ped = new PointerEventData();
        switch (args[0])
        {
            case "tap":
                Host.send<IPointerDownHandler>(target, h => h.OnPointerDown(ped));
                Host.send<IPointerUpHandler>(target, h => h.OnPointerUp(ped));
                Host.send<IPointerClickHandler>(target, h => h.OnPointerClick(ped));
                break;
            case "down": Host.send<IPointerDownHandler>(target, h => h.OnPointerDown(ped)); break;
            case "up": Host.send<IPointerUpHandler>(target, h => h.OnPointerUp(ped)); break;
            case "enter": Host.send<IPointerEnterHandler>(target, h => h.OnPointerEnter(ped)); break;
            case "exit": Host.send<IPointerExitHandler>(target, h => h.OnPointerExit(ped)); break;
            case "drag":
                ped.delta = new Vector2(number(args[2]), number(args[3]));
                Host.send<IDragHandler>(target, h => h.OnDrag(ped));
                Host.send<IEndDragHandler>(target, h => h.OnEndDrag(ped));
                break;
            case "slide":
                target.GetComponent<Slider>().value = number(args[2]);
                Host.send<IPointerUpHandler>(target, h => h.OnPointerUp(ped));
                break;
            case "wait":
                Host.run(number(args[1]));
                ended = Host.quitRequested;
                return "";
            case "show":
                if (target != null) output = Host.screen(target);
                else foreach (var root in Host.allObjects().Where(go => go.transform.parent == null)) output += Host.screen(root);
                break;
            case "quit":
                ended = true;
                return "";
            default:
                return "unknown command " + args[0] + "\n";
        }
        Host.frame();
        ended = Host.quitRequested;
        return output;
    }

    static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}

public static class Program
{
    /// <summary>
    /// Settings: --save DIR or PUZZLE_SAVE_DIR (the save folder, ./save by default), and
    /// --offline or PUZZLE_ONLINE=0 (the device has no network, for the ad service).
    /// </summary>
    public static int Main(string[] args)
    {
        int i = Array.IndexOf(args, "--save");
        string save = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("PUZZLE_SAVE_DIR") ?? "save";
        bool online = !args.Contains("--offline") && Environment.GetEnvironmentVariable("PUZZLE_ONLINE") != "0";
        var game = new Game(Path.GetFullPath(save), online);
        game.run("wait 1");
        Console.Write(game.run("show Canvas"));
        string line;
        while (!game.ended && (line = Console.ReadLine()) != null)
        {
            Console.Write(game.run(line));
            Console.Out.Flush();
        }
        return 0;
    }
}
