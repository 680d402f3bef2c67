// The host's part: boots the program as the Unity player would (scene builders, first scene, frame loop) and runs
// the typed commands: click, drag, swipe, wait, pause, resume, screen, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using fill;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class FillHost
{
    static bool booted;

    // Starts the program from the Manager scene and runs frames until the Main menu is up (10 s at most).
    public static void Boot()
    {
        if (booted)
        {
            EngineHost.Reset();
        }
        booted = true;
        Prefabs.Build();
        Scenes.Register();
        EngineHost.Start(SceneName.Manager);
        for (int i = 0; i < 600 && SceneManager.GetActiveScene().name != SceneName.Main; i++)
        {
            EngineHost.Frame();
        }
        EngineHost.RunSeconds(1);
    }

    // One typed command; false after quit.
    public static bool Run(string command)
    {
        command = command.Trim();
        if (command.Length == 0)
        {
            return true;
        }
        EngineHost.Output.WriteLine("> " + command);
        int space = command.IndexOf(' ');
        string verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
        string arg = space < 0 ? "" : command.Substring(space + 1).Trim();
        switch (verb)
        {
            case "click":
                Click(arg);
                break;
            case "drag":
                Drag(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Point).ToList());
                break;
            case "swipe":
                Swipe(Number(arg));
                break;
            case "wait":
                EngineHost.RunSeconds(Number(arg));
                return true;
            case "pause":
            case "resume":
                EngineHost.SendPause(verb == "pause");
                break;
            case "screen":
                ScreenText.Print(EngineHost.Output);
                break;
            case "quit":
                EngineHost.Quit();
                return false;
            default:
                EngineHost.Output.WriteLine("unknown command " + verb + " (click, drag, swipe, wait, pause, resume, screen, quit)");
                return true;
        }
        EngineHost.RunSeconds(1);
        return true;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static Vector2 Point(string text)
    {
        string[] xy = text.Split(',');
        return new Vector2(Number(xy[0]), Number(xy[1]));
    }

    static void Click(string label)
    {
        // A tap lands on the next frame, after what was just shown has started.
        EngineHost.Frame();
        Button button = ScreenText.Buttons().Where(b => b.Pressable)
            .FirstOrDefault(b => string.Equals(b.Button.name, label, StringComparison.OrdinalIgnoreCase)
                || b.Labels.Any(l => string.Equals(l, label, StringComparison.OrdinalIgnoreCase)))?.Button;
        if (button == null)
        {
            EngineHost.Output.WriteLine("no button " + label);
            return;
        }
        button.onClick.Invoke();
    }

    // One finger through world points, a frame a point: Began, Moved..., then Ended.
    static void Drag(List<Vector2> points)
    {
        Camera camera = Camera.main;
        if (points.Count == 0 || camera == null)
        {
            EngineHost.Output.WriteLine("nothing to drag");
            return;
        }
        for (int i = 0; i <= points.Count; i++)
        {
            Vector3 screen = camera.WorldToScreenPoint(points[Math.Min(i, points.Count - 1)]);
            EngineHost.SetTouch(screen, i == 0 ? TouchPhase.Began : i < points.Count ? TouchPhase.Moved : TouchPhase.Ended);
            EngineHost.Frame();
        }
        EngineHost.ClearTouches();
    }

    // Drags the menu's scroll view through its drag handlers, a page being the viewport's width, over ten frames.
    static void Swipe(float pages)
    {
        ScrollRect scroll = ScreenText.Live<ScrollRect>().FirstOrDefault();
        if (scroll == null)
        {
            EngineHost.Output.WriteLine("no scroll view");
            return;
        }
        var view = scroll.viewport != null ? scroll.viewport : (RectTransform)scroll.transform;
        Vector2 start = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        Vector2 delta = new Vector2(-pages * view.sizeDelta.x, 0);
        scroll.OnBeginDrag(new PointerEventData { position = start });
        EngineHost.Frame();
        for (int i = 1; i <= 10; i++)
        {
            scroll.OnDrag(new PointerEventData { position = start + delta * (i / 10f) });
            EngineHost.Frame();
        }
        scroll.OnEndDrag(new PointerEventData { position = start + delta });
    }
}
