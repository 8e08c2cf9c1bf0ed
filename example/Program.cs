// The start: does Unity's part and no more. Builds the scene, runs the frames and turns typed commands,
// one a line, into the player's pointer, clicks, typing and button presses, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
    static GameObject pointerOn;   // the button the pointer is on

    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Only parse failures are caught and reported: FormatException from a bad number
            // ("wait x", or "mouse" with no numbers), ArgumentException from an unknown ad result,
            // IndexOutOfRangeException from "mouse" with one number; anything else thrown out of
            // Command ends the program.
            try { Command(line.Trim()); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine("can't read: " + line); }
        }
    }

    public static void Start()
    {
        // Cleared because Load clears the scene; otherwise the next mouse or press would send a
        // pointer exit to a button of the old scene.
        pointerOn = null;
        Engine.Load(Scene.Build);
        // One frame right after building, so the components of active objects are awake and
        // started before the first command is read.
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Splits only at the first space: "mouse 540 960" gives the command "mouse" and the
        // argument "540 960"; a bare word gets an empty argument, and an empty line does nothing.
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "": break;
            // Runs Round(seconds / 0.02) frames, with '.' as the decimal point whatever the
            // locale: "wait 1" runs 50 frames, "wait 0.005" runs none.
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "mouse":
                // The pointer leaves any button it was on before it moves.
                Leave();
                float[] xy = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // Screen pixels, origin bottom-left: with the 1080 by 1920 screen and orthographic
                // size 9.6, "mouse 540 960" is the world origin and 100 pixels are one world unit.
                Input.mousePosition = new Vector3(xy[0], xy[1]);
                break;
            // The mouse button is down for exactly one frame, the only frame in which
            // Input.GetMouseButtonDown(0) is true.
            case "click": Engine.Click(); break;
            // Sets the field's text directly, without key or focus events.
            case "type": GameObject.Find("NameInput").GetComponent<InputField>().text = arg; break;
            case "press": Press(arg); break;
            // Chooses, ignoring case, the ShowResult the next ad reports.
            case "ad": Advertisement.nextResult = Enum.Parse<ShowResult>(arg, true); break;
            // One line per active object in scene order; prefabs are not listed, since Prefab took
            // them out of Engine.scene.
            case "show": foreach (GameObject g in Engine.scene.Where(g => g.activeInHierarchy)) Console.WriteLine(Describe(g)); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    // The pointer enters the button, the mouse button goes down for a frame, then its onClick runs.
    static void Press(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null) { Console.WriteLine("no button " + name + " on the screen"); return; }
        Leave();
        pointerOn = button.gameObject;
        // Only buttons built with a TestOver get the pointer enter.
        pointerOn.GetComponent<TestOver>()?.OnPointerEnter(new PointerEventData());
        Engine.Click();
        button.onClick?.Invoke();
    }

    static void Leave()
    {
        // pointerOn is cleared either way, so a second Leave does nothing.
        if (pointerOn != null) pointerOn.GetComponent<TestOver>()?.OnPointerExit(new PointerEventData());
        pointerOn = null;
    }

    static string Describe(GameObject g)
    {
        // Instance id, name and world position, e.g. "Ball (0, -7.5)", then one fragment per
        // component.
        string line = "#" + g.GetInstanceID() + " " + g.name + " " + g.transform.position;
        foreach (Component c in g.GetComponents<Component>())
        {
            // Types not listed add nothing; an Image shows fill only below 1, so an empty loading
            // bar prints fill=0.00.
            line += c switch
            {
                Text t => " text=\"" + t.text?.Replace("\n", " / ") + "\"" + (t.enabled ? "" : " (hidden)"),
                TextMesh t => " text=\"" + t.text + "\"",
                Box b => " health=" + b.Health,
                SpriteRenderer r => (r.sprite == null ? "" : " sprite=" + r.sprite.name) + " color=" + r.color + (r.enabled ? "" : " (hidden)"),
                Image i => (i.sprite == null ? "" : " sprite=" + i.sprite.name) + " color=" + i.color + (i.fillAmount < 1 ? " fill=" + i.fillAmount.ToString("0.00") : ""),
                LineRenderer l => l.enabled ? " line=" + string.Join("-", l.points) : " line (hidden)",
                Animator a => a.trigger == null ? "" : " anim=" + a.trigger,
                AudioSource a => (a.played == null ? "" : " played=" + a.played.name) + (a.enabled ? "" : " (muted)"),
                CanvasGroup cg => " alpha=" + cg.alpha.ToString("0.00"),
                _ => ""
            };
        }
        return line;
    }
}
