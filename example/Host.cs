/*
 * Drives the game from typed commands by standing in for the engine's loop and input. Run echoes
 * the normalised command and then parses it. The commands touch, drag and lift each set
 * Input.touches to one touch in the given phase and run a single frame. The commands frames and
 * click keep a stationary touch at the last finger position for as long as fingerDown is set. The
 * finger fields carry over between commands, so a drag starts wherever the last touch or drag left
 * off. A command with a missing or unreadable argument prints the usage line instead.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scene, runs frames, and turns typed commands into touches,
/// button presses and a printout of the screen. Each command is echoed before its output.
/// </summary>
public static class Host
{
    private static bool fingerDown;
    private static Vector2 finger;

    /// <summary>
    /// Loads the scene; its first frame runs with the first command that runs frames, so a seed
    /// typed first lays out the whole run.
    /// </summary>
    public static void Begin()
    {
        fingerDown = false;
        Input.touches = new Touch[0];
        GameScene.Load();
    }

    public static void Run(string line)
    {
        // Runs of spaces collapse, so the echo below shows the words single-spaced.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + string.Join(" ", words));
        try
        {
            switch (words[0])
            {
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(words[1]));
                    break;
                case "frames":
                    Input.touches = Held;
                    // Runs N frames. A count of 0 or below runs none, but the held touch is still
                    // set.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        PlayerLoop.RunFrame();
                    }
                    break;
                case "touch":
                    finger = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    fingerDown = true;
                    Frame(TouchPhase.Began);
                    break;
                case "drag":
                    Vector2 from = finger;
                    var to = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    // Steps defaults to 1. Each step moves the finger i/steps of the way and runs
                    // one Moved frame: from (0, 0) to (100, 50) in 2 steps gives frames at (50,
                    // 25) and (100, 50). A step count of 0 runs no frame and leaves the finger
                    // where it was.
                    int steps = words.Length > 3 ? int.Parse(words[3]) : 1;
                    for (int i = 1; i <= steps; i++)
                    {
                        finger = new Vector2(from.x + (to.x - from.x) * i / steps, from.y + (to.y - from.y) * i / steps);
                        Frame(TouchPhase.Moved);
                    }
                    break;
                case "lift":
                    fingerDown = false;
                    Frame(TouchPhase.Ended);
                    // Cleared after the Ended frame so no stale Ended touch is left behind. The
                    // next frames or click sets the touches again from Held.
                    Input.touches = new Touch[0];
                    break;
                case "click":
                    string button = words[1];
                    Input.touches = Held;
                    PlayerLoop.RunFrame(() => Click(button));
                    break;
                case "screen":
                    Screen();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("usage: seed N | frames N | touch X Y | drag X Y [N] | lift | click replay|continue|sound|vibration | screen");
        }
    }

    /// <summary>
    /// A fresh array on each read: one Stationary touch at the last position while the finger is
    /// down, and none after lift.
    /// </summary>
    private static Touch[] Held => fingerDown ? new[] { new Touch { phase = TouchPhase.Stationary, position = finger } } : new Touch[0];

    private static void Frame(TouchPhase phase)
    {
        Input.touches = new[] { new Touch { phase = phase, position = finger } };
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Presses a button as the scene wires it; the host runs it inside a frame.
    /// </summary>
    private static void Click(string button)
    {
        switch (button)
        {
            case "replay":
                Camera.main.GetComponent<GameManager>().RePlay();
                break;
            case "continue":
                TelvorixManager.Instance.PlayVideoAd();
                break;
            case "sound":
                GameScene.soundButton.GetComponent<AudioUI>().Toggle();
                break;
            case "vibration":
                GameScene.vibrationButton.GetComponent<VibrationUI>().Toggle();
                break;
            default:
                Console.WriteLine("no button " + button);
                break;
        }
    }

    /// <summary>
    /// Prints each text and button shown, the panels shown, the music and the live balls.
    /// </summary>
    public static void Screen()
    {
        foreach (GameObject root in GameScene.shown)
        {
            Show(root.transform);
        }
        AudioSource music = AudioManager.Instance.backGroundMusic;
        Console.WriteLine(music.isPlaying ? "music: playing, pitch " + music.pitch : "music: off");
        // Counts the entries of GameManager's AllSherePlayers list that are not null.
        Console.WriteLine("balls: " + Camera.main.GetComponent<GameManager>().AllSherePlayers.FindAll(b => b != null).Count);
    }

    private static void Show(Transform item)
    {
        GameObject o = item.gameObject;
        Animator panel = o.GetComponent<Animator>();
        // An inactive object, or a panel whose Present flag is false, is skipped together with all
        // of its children.
        if (!o.activeSelf || (panel != null && !panel.GetBool("Present")))
        {
            return;
        }
        if (panel != null)
        {
            Console.WriteLine("panel " + o.name);
        }
        // Takes the first text found among a UI Text, a TextMesh and a TextMeshProUGUI; blank text
        // prints nothing.
        string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text ?? o.GetComponent<TextMeshProUGUI>()?.text;
        if (!string.IsNullOrEmpty(text))
        {
            Console.WriteLine("  " + o.name + ": " + text);
        }
        if (o.GetComponent<Button>() != null)
        {
            // A button is printed with the name of its Image's sprite.
            Console.WriteLine("  " + o.name + " [" + o.GetComponent<Image>().sprite.name + "]");
        }
        for (int i = 0; i < item.childCount; i++)
        {
            Show(item.GetChild(i));
        }
    }
}
