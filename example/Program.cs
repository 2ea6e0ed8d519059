// The start: plays Unity's part for the game. It registers the two scenes that the scripts load by index,
// starts scene 0, and runs frames for the commands that it reads from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Number of Moved frames that a drag or a pinch is cut into, between its Began and Ended
    /// frames.
    /// </summary>
    const int Steps = 5;

    /// <summary>Usage: [resources folder]; data is kept in ./data.</summary>
    public static void Main(string[] args)
    {
        // Player.resources must be set before the first scene loads, since scenes read sprites
        // through Resources.Load while they are built.
        Player.resources = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Resources");
        Application.persistentDataPath = Directory.CreateDirectory("data").FullName;
        Scenes.Register();
        Player.LoadScene(0);
        Frame();
        // Reads to the end of input. An exception from a command, such as a missing word or a
        // number that does not parse, is printed and the loop goes on.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        // Unity saves PlayerPrefs at quit.
        PlayerPrefs.Save();
    }

    /// <summary>Runs one command, then at least one frame with no touch.</summary>
    public static void Run(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses with the invariant culture, so "1.5" reads the same in any locale. An index past
        // the last word throws, and Main catches and prints it.
        float F(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
        switch (word.Length == 0 ? "" : word[0])
        {
            case "tap":
                // A tap takes two frames, Began then Ended, at the same point and with no
                // movement.
                Frame(Finger(TouchPhase.Began, F(1), F(2)));
                Frame(Finger(TouchPhase.Ended, F(1), F(2)));
                break;
            case "drag":
                Frame(Finger(TouchPhase.Began, F(1), F(2)));
                for (int i = 1; i <= Steps; i++)
                {
                    // Each Moved frame advances by one fifth of the way. For drag 0 0 100 50, i=1
                    // gives position (20,10) with delta (20,10), and i=5 gives (100,50).
                    Frame(Finger(TouchPhase.Moved, F(1) + (F(3) - F(1)) * i / Steps, F(2) + (F(4) - F(2)) * i / Steps, (F(3) - F(1)) / Steps, (F(4) - F(2)) / Steps));
                }
                Frame(Finger(TouchPhase.Ended, F(3), F(4)));
                break;
            case "pinch":
                // The two fingers stay level with the screen's centre and move apart or together
                // along x only.
                float x = Screen.width / 2f, y = Screen.height / 2f;
                // Seven frames: i=0 is Began at distance D1, i=1..5 are Moved, and i=6 is Ended at
                // D2 with no delta. For pinch 100 200, half goes 50, 60, … 100 and each finger
                // moves 10 a frame.
                for (int i = 0; i <= Steps + 1; i++)
                {
                    float half = (F(1) + (F(2) - F(1)) * Math.Min(i, Steps) / Steps) / 2, step = i == 0 || i > Steps ? 0 : (F(2) - F(1)) / Steps / 2;
                    TouchPhase phase = i == 0 ? TouchPhase.Began : i > Steps ? TouchPhase.Ended : TouchPhase.Moved;
                    Frame(Finger(phase, x - half, y, -step, 0), Finger(phase, x + half, y, step, 0));
                }
                break;
            case "click":
                GameObject button = GameObject.Find(word[1]);
                if (button == null)
                {
                    Console.WriteLine("no active object " + word[1]);
                    break;
                }
                // The argument is an int if the word parses as one, else a float, else the word
                // itself: "3" gives 3, "2.5" gives 2.5f, "x" gives "x". No fourth word gives null.
                button.SendMessage(word[2], word.Length < 4 ? null : int.TryParse(word[3], out int n) ? n : float.TryParse(word[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : word[3]);
                break;
            case "toggle":
                // Toggle.isOn is a plain field here, so the message named after the tag is sent to
                // MyWorks explicitly. A tag with no active object throws NullReferenceException.
                Toggle toggle = GameObject.FindGameObjectWithTag(word[1]).GetComponent<Toggle>();
                toggle.isOn = !toggle.isOn;
                GameObject.Find("MyWorks").SendMessage(word[1]);
                break;
            case "wait":
                // Runs N-1 frames because Run always adds one at its end, so wait N gives N
                // frames. N of 0 or 1 gives just that one.
                for (int i = 1; i < int.Parse(word[1]); i++)
                {
                    Frame();
                }
                break;
            case "look":
                Camera camera = Camera.main;
                // The null-conditional lookups let look print blanks instead of throwing when the
                // Gallery scene is not loaded.
                SetPixel board = GameObject.FindGameObjectWithTag("GameManager")?.GetComponent<SetPixel>();
                Console.WriteLine($"camera {camera?.transform.position} size {camera?.orthographicSize:F2}, BlackArt alpha {GameObject.FindGameObjectWithTag("BlackArt")?.GetComponent<SpriteRenderer>().color.a:F2}, "
                    + $"Art at {GameObject.FindGameObjectWithTag("Art")?.transform.position}, colour {board?.colorSquare}, colliders {board?.numberOfColliders}");
                break;
            default:
                Console.WriteLine("commands: tap X Y | drag X1 Y1 X2 Y2 | pinch D1 D2 | click OBJECT METHOD [ARG] | toggle TAG | wait N | look");
                break;
        }
        // A frame with no touches, so each command ends with the finger lifted.
        Frame();
    }

    /// <summary>
    /// Delta defaults to zero, as for a touch that has not moved since the last frame.
    /// </summary>
    static Touch Finger(TouchPhase phase, float x, float y, float dx = 0, float dy = 0) =>
        new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };

    /// <summary>
    /// An empty argument list sets no touches. Input keeps mousePosition at the last touch.
    /// </summary>
    static void Frame(params Touch[] touches)
    {
        Input.touches = touches;
        Player.Frame();
    }
}
