// The player's side: buttons and sliders of the current scene, the commands, and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    static Dictionary<string, (GameObject owner, Action onClick, Vector2? at)> buttons = new Dictionary<string, (GameObject, Action, Vector2?)>();
    static Dictionary<string, Slider> sliders = new Dictionary<string, Slider>();
    static bool quit;

    /// <summary>Forgets the buttons and sliders of the scene before.</summary>
    public static void Clear()
    {
        buttons.Clear();
        sliders.Clear();
    }

    /// <summary>A button works while its object is active; one with a place moves the pointer there first.</summary>
    public static void Button(GameObject owner, string name, Action onClick, Vector2? at = null) => buttons[name] = (owner, onClick, at);

    public static void Slider(string name, Slider slider) => sliders[name] = slider;

    public static void Run(TextReader input, TextWriter output)
    {
        Application.quitting += () => quit = true;
        string line;
        while (!quit && (line = input.ReadLine()) != null)
            output.Write(Do(line));
    }

    /// <summary>
    /// Runs one command; a command that acts runs the frame it acts in and the next, so a scene it
    /// loads has started. Returns what to print.
    /// </summary>
    public static string Do(string command)
    {
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "click" when buttons.TryGetValue(w[1], out var button) && button.owner.activeInHierarchy:
                if (button.at is Vector2 at)
                    Engine.MovePointer(at.x, at.y);
                button.onClick();
                break;
            case "slide" when sliders.ContainsKey(w[1]):
                sliders[w[1]].value = Number(w[2]);
                break;
            case "mouse":
                Engine.MovePointer(Number(w[1]), Number(w[2]));
                break;
            case "down":
                Engine.MouseDown();
                break;
            case "up":
                Engine.MouseUp();
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(w[1]));
                break;
            case "wait":
                Engine.Run(Number(w[1]));
                return "";
            case "look":
                return Look();
            case null:
                return "";
            default:
                return $"can't {command} here\n";
        }
        Engine.Step();
        Engine.Step();
        return "";
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The scene's name, then a line for each active object that shows something.</summary>
    public static string Look()
    {
        string screen = $"== {Engine.sceneName}\n";
        foreach (GameObject o in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            var parts = new List<string>();
            if (o.tag != "Untagged")
                parts.Add(o.tag);
            parts.AddRange(o.GetComponents<Text>().Where(t => t.text != "").Select(t => $"\"{t.text}\"" + (t.color != Color.white ? $" {t.color}" : "")));
            parts.AddRange(o.GetComponents<Slider>().Select(s => $"slider {s.value:0.##}"));
            parts.AddRange(o.GetComponents<Image>().Where(i => i.color != Color.white).Select(i => i.color.ToString()));
            if (o.GetComponent<Renderer>() != null || o.GetComponent<Rigidbody2D>() != null)
                parts.Add("at " + Pixel(o.GetComponent<PolygonCollider2D>() is PolygonCollider2D p ? o.transform.position + Centre(p.points) : o.transform.position));
            parts.AddRange(o.GetComponents<AudioSource>().Select(a => $"volume {a.volume:0.##}" + (a.isPlaying ? " playing" : "")));
            if (o.GetComponent<Animator>() is Animator animator)
                parts.AddRange(new[] { "open", "attacking", "dying" }.Where(animator.GetBool));
            if (o.GetComponent<SelectableCard>() != null)
                parts.Add($"raised {o.transform.localPosition.y}");
            if (o.GetComponent<ScreenScaler>() != null)
                parts.Add($"scale {o.transform.localScale}");
            if (o.GetComponent<CanvasScaler>() != null)
                parts.Add($"width {((RectTransform)o.transform).rect.width}");
            if (parts.Count > 0)
                screen += $"{o.name}: {string.Join(", ", parts)}\n";
        }
        return screen + $"cursor: {(Cursor.texture == null ? "default" : Cursor.texture.name)}\n";
    }

    static Vector3 Centre(Vector2[] points) => new Vector3(points.Average(p => p.x), points.Average(p => p.y), 0);

    /// <summary>Screen pixels of a world point, as the mouse command takes them.</summary>
    static string Pixel(Vector3 world)
    {
        Camera camera = Camera.main;
        Vector3 c = camera.transform.position;
        float x = ((world.x - c.x) / (2 * camera.orthographicSize * camera.aspect) + 0.5f) * Screen.width;
        float y = ((world.y - c.y) / (2 * camera.orthographicSize) + 0.5f) * Screen.height;
        return $"{x:0}, {y:0}";
    }
}
