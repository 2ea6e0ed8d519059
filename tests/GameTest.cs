using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the start does: the example's scenes, art made here in a temporary
/// Resources folder, a temporary persistentDataPath, and scene 1 loaded.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected static readonly Color Red = new Color(1, 0, 0), Blue = new Color(0, 0, 1);
    protected readonly string data;
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Player.resources = Directory.CreateDirectory(Path.Combine(folder, "Resources")).FullName;
        Application.persistentDataPath = data = Directory.CreateDirectory(Path.Combine(folder, "data")).FullName;
        // Cat: 3 x 3 squares of 22 pixels, red and blue by turns from the bottom left; Unicorn: 2 x 2 red of 38.
        Art("Cat", 22, 3, Red, Blue, Red, Blue, Red, Blue, Red, Blue, Red);
        Art("Unicorn", 38, 2, Red, Red, Red, Red);
        // The mouse stays where the last test's finger left it: back to the corner.
        Input.touches = new[] { new Touch() };
        Input.touches = new Touch[0];
        Console.SetOut(output);
        Scenes.Register();
        Load(1);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    protected string Output => output.ToString();

    /// <summary>The four layers of a picture, white but for the coloured art.</summary>
    protected static void Art(string picture, int pixels, int columns, params Color[] squares)
    {
        foreach (string layer in new[] { "Numbered", "Black", "Colored", "Black2" })
        {
            var texture = new Texture2D(columns * pixels, squares.Length / columns * pixels);
            for (int y = 0; y < texture.height; y++)
            {
                for (int x = 0; x < texture.width; x++)
                {
                    Color square = squares[y / pixels * columns + x / pixels];
                    texture.SetPixel(x, y, layer == "Colored" ? square : new Color(1, 1, 1, square.a));
                }
            }
            File.WriteAllBytes(Path.Combine(Player.resources, picture + layer + ".png"), texture.EncodeToPNG());
        }
    }

    protected static void Load(int scene)
    {
        Player.LoadScene(scene);
        Game.Run("wait 1");
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Run(command);
        }
    }

    protected static void Open(string picture) => Run($"click {picture} ClickPicture");

    /// <summary>A tap on Cat's square at (column, row) from its centre square, with the camera at size 12: 0.22 units, 17.6 pixels a square.</summary>
    protected static string Tap(float column, float row) => FormattableString.Invariant($"tap {540 + 17.6f * column} {960 + 17.6f * row}");

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static SetPixel Board => Find("GameManager").GetComponent<SetPixel>();
    protected static Camera Camera => Camera.main;
    protected static Texture2D Layer(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<SpriteRenderer>().sprite.texture;
    protected int Count(string text) => Output.Split(text).Length - 1;
}
