using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's input steps, as Unity's event system would deliver a finger, and its screen.
/// </summary>
public static class Host
{
    /// <summary>
    /// Invokes the active Button of that name.
    /// </summary>
    public static bool Click(string name)
    {
        var button = GameObject.Find(name)?.GetComponent<Button>();
        button?.onClick.Invoke();
        return button != null;
    }

    /// <summary>
    /// Pointer down on FROM at its position, drag to TO's position, pointer up.
    /// </summary>
    public static bool Drag(string from, string to)
    {
        var source = GameObject.Find(from);
        var target = GameObject.Find(to);
        if (source == null || target == null)
        {
            return false;
        }
        var eventData = new PointerEventData { position = source.transform.position };
        source.GetComponent<IPointerDownHandler>()?.OnPointerDown(eventData);
        eventData.position = target.transform.position;
        source.GetComponent<IDragHandler>()?.OnDrag(eventData);
        source.GetComponent<IPointerUpHandler>()?.OnPointerUp(eventData);
        return true;
    }

    public static void Wait(float seconds)
    {
        EngineLoop.RunFrames((int)Math.Round(seconds * 60));
    }

    /// <summary>
    /// Each active object under root, indented, with its text, sprite or animation.
    /// </summary>
    public static string Screen(Transform root)
    {
        var screen = new StringBuilder();
        Print(root, 0, screen);
        return screen.ToString();
    }

    private static void Print(Transform transform, int depth, StringBuilder screen)
    {
        var go = transform.gameObject;
        if (!go.activeSelf)
        {
            return;
        }
        screen.Append(new string(' ', depth * 2)).Append(go.name);
        var graphic = go.GetComponent<Graphic>();
        if (graphic is Text text)
        {
            screen.Append(" \"").Append(text.text).Append('"');
        }
        if (graphic is Image image && image.sprite != null)
        {
            screen.Append(" [").Append(image.sprite.name).Append(']');
        }
        if (graphic != null && !graphic.enabled)
        {
            screen.Append(" (off)");
        }
        if (go.GetComponent<BoxCollider2D>() != null)
        {
            screen.Append(" at ").Append(transform.localPosition).Append(" scale ").Append(transform.localScale.x.ToString(CultureInfo.InvariantCulture));
        }
        var group = go.GetComponent<CanvasGroup>();
        if (group != null && group.alpha < 1)
        {
            screen.Append(" alpha ").Append(Math.Max(0, group.alpha).ToString("0.##", CultureInfo.InvariantCulture));
        }
        var animation = go.GetComponent<SkeletonGraphic>();
        if (animation != null)
        {
            screen.Append(" anim ").Append(animation.AnimationState.current);
        }
        screen.AppendLine();
        for (int i = 0; i < transform.childCount; i++)
        {
            Print(transform.GetChild(i), depth + 1, screen);
        }
    }
}

/// <summary>
/// The start: lays the scene out, then reads "click NAME", "drag FROM TO" and "wait SECONDS" from
/// standard input, runs a few seconds of frames after each and prints the screen. It ends at the
/// end of input or when the game quits.
/// </summary>
public static class Program
{
    private const float SettleSeconds = 3;

    public static void Main()
    {
        var root = Scene.Load();
        Host.Wait(SettleSeconds);
        Console.Write(Host.Screen(root.transform));
        string line;
        while (Application.quitCalls == 0 && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            bool done = words[0] switch
            {
                "click" when words.Length == 2 => Host.Click(words[1]),
                "drag" when words.Length == 3 => Host.Drag(words[1], words[2]),
                "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) => Wait(seconds),
                _ => false,
            };
            Console.WriteLine("> " + line + (done ? "" : "   (nothing to do: use click NAME, drag FROM TO, wait SECONDS with active names)"));
            Host.Wait(SettleSeconds);
            Console.Write(Host.Screen(root.transform));
        }
        if (Application.quitCalls > 0)
        {
            Console.WriteLine("The game quit.");
        }
    }

    private static bool Wait(float seconds)
    {
        Host.Wait(seconds);
        return true;
    }
}
