// The start: builds the showcase scene and does the engine's part for it, playing frames at 60 per
// second and turning typed commands (see README) into input, UI events and animation events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length of one simulated frame; every Player.Step here uses it, so "wait 1" plays 60 steps.
    /// </summary>
    const float frame = 1 / 60f;
    /// <summary>Bottom left of the screen, where the scene has no button: drags and taps start here.</summary>
    static readonly Vector3 emptySpot = new Vector3(100, 50, 0);
    /// <summary>
    /// Looked up once by reflection, since State prints the alpha of this non-public material.
    /// </summary>
    static readonly FieldInfo fadeMaterial = typeof(OVRScreenFade).GetField("fadeMaterial", BindingFlags.NonPublic | BindingFlags.Instance);
    /// <summary>
    /// Each object's State line as of the last Changes call, which diffs against it and then
    /// replaces it.
    /// </summary>
    static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

    public static void Main(string[] args)
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        ShowcaseScene.Build();
        int platform = Array.IndexOf(args, "--platform");
        // The value after --platform must name a RuntimePlatform; without a value the flag is
        // ignored, and an unknown name throws from Enum.Parse, which nothing catches here.
        if (platform >= 0 && platform + 1 < args.Length) Application.platform = Enum.Parse<RuntimePlatform>(args[platform + 1]);
        var fade = Camera.main.GetComponent<OVRScreenFade>();
        fade.onFadedIn += f => Console.WriteLine("faded in");
        fade.onFadedOut += f => Console.WriteLine("faded out");
        Console.WriteLine("showcase scene: " + Player.objects.Count + " objects, platform " + Application.platform);
        // Records every object's starting state and drops the text, so the first command reports
        // only its own changes.
        Changes();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Console.Write(Run(line));
        if (quit) Console.WriteLine("application quit");
    }

    /// <summary>Runs one command and returns what it printed, then the objects whose state changed.</summary>
    public static string Run(string line)
    {
        var output = new StringWriter();
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # print nothing and step no frames.
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        output.WriteLine("> " + line.Trim());
        // Scripts' Console output during the command goes into the same writer, between the echoed
        // command and the change list.
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Execute(words, output);
        }
        catch (Exception e)
        {
            // Any failure, e.g. a missing word raising IndexOutOfRangeException, becomes one
            // "cannot ..." line; frames stepped before it still show up in the change list.
            output.WriteLine("cannot " + line.Trim() + ": " + e.Message);
        }
        finally
        {
            Console.SetOut(console);
        }
        output.Write(Changes());
        return output.ToString();
    }

    static void Execute(string[] words, TextWriter output)
    {
        switch (words[0])
        {
            case "wait":
                Play(Number(words[1]));
                break;
            case "click":
                var target = Named(words[1]);
                var button = target.GetComponent<scr_button>();
                // The button's own viewCamera projects the point if it has one, so the mouse lands
                // where that camera draws the object; a z of 0 or less means the object is behind
                // it.
                var camera = button != null && button.viewCamera != null ? button.viewCamera : Camera.main;
                var point = camera.WorldToScreenPoint(target.transform.position);
                if (point.z <= 0) throw new ArgumentException(words[1] + " is behind the camera");
                Mouse(point, true);
                Mouse(point, false);
                break;
            case "drag":
                var move = new Vector3(Number(words[1]), Number(words[2]), 0);
                Mouse(emptySpot, true);
                // Ten even steps from emptySpot, e.g. "drag 100 0" holds the button at x 110, 120
                // ... 200 and releases at 200: twelve frames in all.
                for (int i = 1; i <= 10; i++) Mouse(emptySpot + move * (i / 10f), true);
                Mouse(emptySpot + move, false);
                break;
            case "scroll":
                Input.mouseScrollDelta = new Vector2(0, Number(words[1]));
                Player.Step(frame);
                break;
            case "pinch":
                // start keeps the closer gap at 200 pixels: "pinch 100" closes from 300 to 200
                // apart and "pinch -100" opens from 200 to 300, over eleven frames on the screen's
                // centre line.
                float pixels = Number(words[1]), start = 200 + Math.Max(pixels, 0);
                for (int i = 0; i <= 10; i++)
                {
                    float half = (start - pixels * i / 10) / 2;
                    Input.SetTouches(new Vector2(Screen.width / 2 - half, Screen.height / 2), new Vector2(Screen.width / 2 + half, Screen.height / 2));
                    Player.Step(frame);
                }
                Input.SetTouches();
                Player.Step(frame);
                break;
            case "doubletap":
                for (int i = 0; i < 4; i++) Mouse(emptySpot, i % 2 == 0);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                Player.Step(frame);
                break;
            case "press":
            case "release":
            case "tap":
                // press sends pointer down only, release pointer up and the click, tap all three;
                // the handlers are called directly, not found by a raycast.
                Pointer(Named(words[1]), words[0] != "release", words[0] != "press");
                break;
            case "send":
                var receiver = Named(words[1]);
                Player.Step(frame);
                // A fourth word is passed as an int, otherwise null is passed.
                receiver.SendMessage(words[2], words.Length > 3 ? (object)int.Parse(words[3]) : null);
                break;
            case "anchor":
                output.WriteLine(words[1] + ": " + scr_screenPositions.GetPosition(Enum.Parse<AnchorPoint>(words[1])));
                break;
            case "show":
                foreach (var go in words.Length > 1 ? new List<GameObject> { Named(words[1]) } : Player.objects) output.WriteLine(State(go));
                break;
            default:
                throw new ArgumentException("no such command; commands are wait, click, drag, scroll, pinch, doubletap, key, press, release, tap, send, anchor, show");
        }
    }

    static float Number(string word)
    {
        // Invariant culture, so "0.5" parses the same under any locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Named(string name)
    {
        // First object with exactly this name; none becomes an ArgumentException that Run prints
        // as a "cannot" line.
        var go = ShowcaseScene.Find(name);
        if (go == null) throw new ArgumentException("no object named " + name);
        return go;
    }

    static void Play(float seconds)
    {
        // Rounds to whole frames: 0.5 s gives 30 steps, 0.005 s none.
        for (int i = 0; i < Math.Round(seconds / frame); i++) Player.Step(frame);
    }

    static void Mouse(Vector3 position, bool down)
    {
        Input.SetMouse(position, down);
        Player.Step(frame);
    }

    /// <summary>As the event system delivers them in a frame: pointer down, pointer up and the click.</summary>
    static void Pointer(GameObject target, bool down, bool up)
    {
        // One frame is stepped first, then the handlers run outside any frame; onClick checks
        // enabled and activeInHierarchy after the up handlers, which may have changed them.
        Player.Step(frame);
        var data = new PointerEventData();
        if (down) foreach (var handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
        if (!up) return;
        foreach (var handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
        var button = target.GetComponent<Button>();
        if (button != null && button.enabled && target.activeInHierarchy) button.onClick.Invoke();
    }

    static string State(GameObject go)
    {
        var t = go.transform;
        var state = go.name + ": " + (go.activeSelf ? "active" : "inactive") + ", at " + t.localPosition + ", rotation " + t.localEulerAngles + ", scale " + t.localScale;
        foreach (var c in go.GetComponents<Component>())
        {
            if (c is Animator animator) state += ", animator " + animator.state + " at " + animator.normalizedTime.ToString("F2");
            if (c is SpriteRenderer renderer) state += ", sprite " + renderer.sprite;
            if (c is ParticleSystem particles) state += particles.isPlaying ? ", particles playing" : ", particles stopped";
            if (c is Graphic graphic) state += ", alpha " + graphic.color.a.ToString("F2");
            if (c is OVRScreenFade fade) state += ", fade alpha " + ((Material)fadeMaterial.GetValue(fade)).color.a.ToString("F2") + (fade.IsFading() ? " fading" : "");
            if (c is Behaviour behaviour && !behaviour.enabled) state += ", " + c.GetType().Name + " disabled";
        }
        return state;
    }

    /// <summary>The objects whose state changed since the last call, and those destroyed.</summary>
    static string Changes()
    {
        // Keyed by object, so objects sharing a name are tracked apart.
        var now = Player.objects.ToDictionary(go => go, State);
        // Destroyed objects come first, named by the text before the first colon of their last
        // state line; then each new or changed object's current line.
        var changes = shown.Keys.Where(go => !now.ContainsKey(go)).Select(go => shown[go].Split(':')[0] + ": destroyed")
            .Concat(now.Where(pair => !shown.TryGetValue(pair.Key, out var before) || before != pair.Value).Select(pair => pair.Value));
        var text = string.Concat(changes.Select(change => "  " + change + Environment.NewLine));
        shown = now;
        return text;
    }
}
