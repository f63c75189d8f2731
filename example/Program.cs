/*
 * Drives the game scene from standard input. Main builds the scene, runs one frame and prints a
 * status line. Then, for each non-blank input line, it echoes the line, hands its words to Run,
 * runs one more frame and prints the status again. Run maps the first word to a command: it
 * changes the UI selection, sends UI events, sets Rewired input or collects the shown star, and
 * some commands run extra frames of their own. Describe reads the EventSystem, GameData statics
 * and the scene's volume controls.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the game's scene, runs its frames at 60 a second and passes it the
/// players' input from standard input, a line each, until quitting is asked or the input ends.
/// </summary>
public static class Program
{
    private const float FrameTime = 1 / 60f;
    private static GameScene scene;
    /// <summary>
    /// Stays null until the recorder's OnFileSaved fires; a later save replaces the path, and
    /// Describe appends it only once set.
    /// </summary>
    private static string savedFile;

    public static int Main()
    {
        scene = new GameScene();
        // Subscribed before the first frame, so a save in any frame is caught.
        scene.recorder.OnFileSaved += (id, filePath) => savedFile = filePath;
        Frame();
        Console.WriteLine(Describe());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Blank lines are neither echoed nor given a frame.
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            // Run rejoins every word after the first, so object names containing spaces survive
            // the split.
            Run(line.Trim().Split(' '));
            Frame();
            Console.WriteLine(Describe());
        }
        return 0;
    }

    // One frame, at 60 a second.
    private static void Frame()
    {
        Engine.Frame(FrameTime);
        // Integer division gives 16 ms, so the real pace runs a little faster than 60 frames a
        // second.
        Thread.Sleep(1000 / 60);
    }

    private static void Run(string[] words)
    {
        string rest = string.Join(" ", words.Skip(1));
        EventSystem events = EventSystem.current;
        switch (words[0])
        {
            // For "wait 0.5", 0.5 / (1/60) rounds to 30, so the loop runs 29 frames and Main's
            // frame makes 30. Waits under 1.5 frames add none.
            case "wait":
                // The frame after each line is the last of these.
                for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime); i > 1; i--)
                {
                    Frame();
                }
                break;
            case "select":
                // If no object matches, Find returns null and the selection is cleared.
                events.SetSelectedGameObject(GameObject.Find(rest));
                break;
            case "submit":
                ExecuteEvents.Execute(events.currentSelectedGameObject, new BaseEventData(events), ExecuteEvents.submitHandler);
                break;
            case "hover":
                ExecuteEvents.Execute(Pointed(rest), new PointerEventData(events), ExecuteEvents.pointerEnterHandler);
                break;
            case "click":
                // A click selects what it hits, or clears the selection on empty space.
                GameObject hit = Pointed(rest);
                // A hit without a Selectable leaves the current selection as it was.
                if (hit == null || hit.GetComponent<Selectable>() != null)
                {
                    events.SetSelectedGameObject(hit);
                }
                ExecuteEvents.Execute(hit, new PointerEventData(events), ExecuteEvents.pointerClickHandler);
                Input.ReleaseMouseButton(0);
                break;
            case "device":
                // Names match ignoring case; an unknown name throws.
                ReInput.controllers.SetLastActiveController(Enum.Parse<ControllerType>(rest, true));
                break;
            case "press":
                // Takes a player index, then an action name. The button is down for exactly one
                // frame and released before Main's frame.
                Player player = ReInput.players.GetPlayer(int.Parse(words[1]));
                player.SetButtonDown(words[2], true);
                Frame();
                player.SetButtonDown(words[2], false);
                break;
            case "axis":
                ReInput.players.GetPlayer(int.Parse(words[1])).SetAxis(words[2], float.Parse(words[3], CultureInfo.InvariantCulture));
                break;
            case "collect":
                // The character's touch on the star shown, and the kick of its hit.
                Transform star = scene.starManager.transform.Cast<Transform>().FirstOrDefault(spot => spot.gameObject.activeSelf);
                // Only acts while a child of the star manager is active. The kick lands at the
                // first active child's position.
                if (star != null)
                {
                    scene.starManager.CollectedStar(int.Parse(rest));
                    Screenshake.AddKick(star.position, 1);
                }
                break;
            default:
                Console.Error.WriteLine("unknown input: " + words[0]);
                break;
        }
    }

    // What the mouse hits: nothing while the canvas's raycaster is off.
    private static GameObject Pointed(string name)
    {
        // An empty name gives null, which a click treats as empty space.
        return scene.canvas.GetComponent<GraphicRaycaster>().enabled && name.Length > 0 ? GameObject.Find(name) : null;
    }

    // One line of what the players see.
    private static string Describe()
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        string line = "menu: " + scene.ShownMenu() + " | selected: " + (selected != null ? selected.name : "-");
        // Exactly two players, matching the length of GameData's arrays.
        for (int i = 0; i < 2; i++)
        {
            line += " | player " + (i + 1) + ": " + GameData.playerPoints[i] + " stars, " + GameData.playerWins[i] + " wins";
        }
        // -1 means no winner yet; other values are shown from 1.
        line += " | winner: " + (GameData.winningPlayer >= 0 ? "player " + (GameData.winningPlayer + 1) : "-");
        line += " | star: " + (StarManager.IsStarActive() ? "shown" : "-");
        // Volumes are listed only while the sound level object is active in the hierarchy.
        if (scene.soundLevel.gameObject.activeInHierarchy)
        {
            line += " | volume: sound " + scene.soundLevel.currentValue + ", music " + scene.musicLevel.currentValue;
        }
        if (Application.openedURL != null)
        {
            line += " | opened: " + Application.openedURL;
        }
        return savedFile != null ? line + " | replay: " + savedFile : line;
    }
}
