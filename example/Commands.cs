/*
 * Drives the game from a text script: Run reads one command a line, echoes it and hands it to
 * Execute, which turns it into input, mouse and pointer calls on Host. Click and Pointer reach
 * objects by name through Find, which reports a missing object to the same output. Show prints
 * visible text, entity and character state, and OnScreen drops UI hidden by a canvas or canvas
 * group. All messages, errors included, go to the TextWriter passed in.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's keyboard and mouse, and the screen: one typed command a line.
/// </summary>
public static class Commands
{
    public const float FrameTime = 0.02f;

    public static void Execute(string line, TextWriter output)
    {
        // Splits on single spaces and drops empty pieces, so "  press   Fire1 " gives ["press",
        // "Fire1"]; the first word is matched case-sensitively below.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }

        switch (words[0])
        {
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "press":
                Host.SetInput(words[1], true);
                // One step with the input down, so that step sees it held before it is released.
                Host.Step(FrameTime);
                Host.SetInput(words[1], false);
                // A quiet frame after the release, so two presses in a row are two presses.
                Host.Step(FrameTime);
                break;
            case "hold":
                Host.SetInput(words[1], true);
                break;
            case "release":
                Host.SetInput(words[1], false);
                break;
            case "axis":
                // Every word between the command and the last one forms the axis name, so "axis
                // Mouse X 0.5" sets axis "Mouse X" to 0.5.
                Host.SetAxis(string.Join(" ", words[1..^1]), Number(words[^1]));
                break;
            case "point":
                // point X Z takes the ground point (X, 0, Z) and sets the mouse to where the main
                // camera projects it on screen.
                Host.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), 0, Number(words[2])));
                break;
            case "click":
                Click(words[1], output);
                break;
            case "hover":
                Pointer(words[1], true, output);
                break;
            case "leave":
                Pointer(words[1], false, output);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    public static void Run(TextReader input, TextWriter output)
    {
        // The screen is first drawn after the first frame (Start and Update have run).
        if (Time.frameCount == 0)
        {
            Host.Step(FrameTime);
        }
        string line;
        // The quit flag is checked before each read, so once the game asks to quit no further line
        // is read or run.
        while (!Host.QuitRequested && (line = input.ReadLine()) != null)
        {
            output.WriteLine("> " + line);
            Execute(line, output);
        }
        if (Host.QuitRequested)
        {
            output.WriteLine("The game quit.");
        }
    }

    private static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static GameObject Find(string name, TextWriter output)
    {
        // GameObject.Find only sees active objects, so a hidden menu or icon is reported as
        // missing.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            output.WriteLine("no active object named " + name);
        }
        return go;
    }

    private static void Click(string name, TextWriter output)
    {
        GameObject go = Find(name, output);
        Button button = go != null ? go.GetComponent<Button>() : null;
        // A missing object also lands here, so the output then holds both the "no active object"
        // line and this one.
        if (button == null || !button.interactable)
        {
            output.WriteLine(name + " cannot be clicked");
            return;
        }
        button.onClick.Invoke();
    }

    private static void Pointer(string name, bool enter, TextWriter output)
    {
        GameObject go = Find(name, output);
        if (go == null)
        {
            return;
        }
        // The object's transform position serves as both the mouse position and the event's
        // pointer position.
        Host.MousePosition = go.transform.position;
        PointerEventData data = new PointerEventData(EventSystem.current) { position = go.transform.position };
        if (enter)
        {
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerEnterHandler);
        }
        else
        {
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
        }
    }

    /// <summary>
    /// UI under a disabled canvas or a transparent canvas group is not seen.
    /// </summary>
    private static bool OnScreen(GameObject go)
    {
        // Walks from the object up through every ancestor; one disabled Canvas or one CanvasGroup
        // with alpha 0 or less on that path hides it, as the CanvasGroup on MenuManager does for
        // all menus.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if ((canvas != null && !canvas.enabled) || (group != null && group.alpha <= 0))
            {
                return false;
            }
        }
        return true;
    }

    public static void Show(TextWriter output)
    {
        foreach (GameObject go in Host.SceneObjects)
        {
            // activeInHierarchy is also false when any parent is inactive, as for the children of
            // the hidden SpellSelectionCanvas.
            if (!go.activeInHierarchy)
            {
                continue;
            }
            if (!OnScreen(go))
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                output.WriteLine("[text] " + go.name + ": " + text.text);
            }
            TMPro.TextMeshProUGUI tmp = go.GetComponent<TMPro.TextMeshProUGUI>();
            if (tmp != null)
            {
                output.WriteLine("[text] " + go.name + ": " + tmp.text);
            }
            Entity entity = go.GetComponent<Entity>();
            if (entity != null && entity.health != null)
            {
                output.WriteLine("[entity] " + go.name + " at " + go.transform.position + " health " + entity.health.Value + "/" + entity.health.Max);
            }
            Character character = go.GetComponent<Character>();
            if (character != null)
            {
                output.WriteLine("[character] " + go.name + " at " + go.transform.position + " health " + character.getPv() + "/" + character.getPvMax());
            }
        }
    }
}
