/*
 * Checks how the painting board, the SetPixel on GameManager, is built from a picture's layer
 * textures, and how colour choice, taps and finishing change it. Tests open a picture, drive it
 * with click and tap commands, and then read the layers, the collider count, the colour buttons
 * and PlayerPrefs. A test that needs other art rewrites the Resources PNGs with Art and reloads
 * scene 1 before opening, because the board reads them when a picture opens.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : GameTest
{
    [Fact]
    public void TheBoardIsBuiltFromTheLayers()
    {
        Open("Cat");
        Assert.Same(Resources.Load<Sprite>("CatNumbered"), GameObject.FindGameObjectWithTag("Art").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new[] { Red, Blue }, Board.colorList);
        Assert.Equal(new[] { Red, Blue }, Board.colorButtons.Take(2).Select(b => b.GetComponent<Image>().color));
        // Cat is 3 by 3, so nine unpainted squares start with one collider each.
        Assert.Equal(9, Board.numberOfColliders);
        // Cat's 22-pixel squares take the coll22 prefab, with the left column at -0.22 units;
        // Unicorn's 38-pixel squares take plain coll.
        Assert.Equal(-0.22f, Find("coll22(Clone)").transform.position.x, 3);
        Assert.Null(Find("coll(Clone)"));
        Run("click GameManager BackArrow");
        Open("Unicorn");
        Assert.Equal((4, false), (Board.numberOfColliders, Find("coll(Clone)") == null));
    }

    [Theory]
    [InlineData(5, 0)]
    [InlineData(6, 1)]
    [InlineData(11, 2)]
    [InlineData(21, 2, 3)]
    public void ThePanelFollowsTheNumberOfColours(int colours, params int[] panels)
    {
        // One row of squares, one per colour, each a different red value so that every square
        // counts as a distinct colour.
        Art("Cat", 22, colours, Enumerable.Range(0, colours).Select(i => new Color(i / 255f, 0, 0)).ToArray());
        Load(1);
        Open("Cat");
        GameObject[] all = Board.pannelsWithColors;
        Assert.Equal(panels, Enumerable.Range(0, all.Length).Where(i => all[i].activeSelf));
        // Up to 20 colours the buttons sit in the first active panel; above 20 they hang under
        // ColorButtons instead.
        Assert.Equal(colours <= 20 ? all[panels[0]].transform : Find("ColorButtons").transform, Board.colorButtons[0].transform.parent.parent);
        Assert.Equal(colours, Board.colorButtons.Count(b => b.gameObject.activeSelf));
    }

    [Fact]
    public void ChoosingAColourSelectsItAndShadesItsUnpaintedSquares()
    {
        Open("Cat");
        Run("click GameManager SetColorSquare 1");
        Assert.Equal(Blue, Board.colorSquare);
        // The selected button widens to 40 while the others stay at 35.
        Assert.Equal((40f, 35f), (Board.colorButtons[0].GetComponent<RectTransform>().sizeDelta.x, Board.colorButtons[1].GetComponent<RectTransform>().sizeDelta.x));
        // Squares of the selected blue get a 0.3 alpha shade on BlackArt2; red squares get none.
        Assert.Equal((0.3f, 0f), (Overlay(1, 0), Overlay(0, 0)));

        // Back on red, the blue squares clear; the red square already painted is not shaded.
        Run("click GameManager SetColorSquare 0", Tap(-1, -1), "click GameManager SetColorSquare 1", "click GameManager SetColorSquare 0");
        Assert.Equal((0f, 0f, 0.3f), (Overlay(1, 0), Overlay(0, 0), Overlay(2, 0)));
    }

    [Fact]
    public void ATapOnASquareOfTheSelectedColourPaintsIt()
    {
        Open("Cat");
        PlayerPrefs.SetInt("VibrationOnColoring", 1);
        Run(Tap(-1, -1));
        // Pixel (21, 21) is the top-right corner of the first square, so the whole square was
        // filled in BlackArt, and the Art layer turns red as well.
        Assert.Equal((Red, Red), (Layer("BlackArt").GetPixel(21, 21), Layer("Art").GetPixel(0, 0)));
        // The painted square's collider goes, taking the count from 9 to 8.
        Assert.Equal(8, Board.numberOfColliders);
        Assert.Equal(1, Count("Handheld.Vibrate"));
        Assert.Equal(("Cat", 1), (PlayerPrefs.GetString("MyWork1"), PlayerPrefs.GetInt("NumberOfMyWorks")));

        // A wrong colour tints the overlay and keeps the collider; error vibration is off until stored on.
        Run(Tap(0, -1));
        // Column 1, row 0 is blue, so tapping it with red selected tints its overlay red at alpha
        // 64/255.
        Assert.Equal(new Color(1, 0, 0, 64 / 255f), Layer("BlackArt2").GetPixel(22, 0));
        Assert.Equal((Color.white, 8, 1), (Layer("BlackArt").GetPixel(22, 0), Board.numberOfColliders, Count("Handheld.Vibrate")));
        PlayerPrefs.SetInt("VibrationOnError", 1);
        Run(Tap(0, -1));
        Assert.Equal(2, Count("Handheld.Vibrate"));

        Run(Tap(1, -1));
        // Column 2 is red, so this tap paints it and drops the count to 7; the work count stays at
        // 1 because Cat is already listed.
        Assert.Equal((7, 1), (Board.numberOfColliders, PlayerPrefs.GetInt("NumberOfMyWorks")));
    }

    [Fact]
    public void PaintingTheLastSquareShowsTheFinishPanelOnce()
    {
        // A two-square all-red Cat, so two taps finish it.
        Art("Cat", 22, 2, Red, Red);
        Load(1);
        Open("Cat");
        Run(Tap(-0.5f, 0));
        Assert.Null(Find("FinishArt"));
        Run(Tap(0.5f, 0));
        Assert.NotNull(Find("FinishArt"));
        Run("click GameManager ExitFinishArt", "wait 2");
        Assert.Null(Find("FinishArt"));
    }

    [Fact]
    public void TheShareWindowSavesThePaintingThatComesBackWhenReopened()
    {
        Open("Cat");
        Run(Tap(-1, -1), "click GameManager ShareWindow");
        // The share preview shows the BlackArt sprite itself, and both PNGs land in the data
        // folder.
        Assert.Same(GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().sprite, Find("ShareImage").GetComponent<Image>().sprite);
        Assert.True(File.Exists(Path.Combine(data, "Catnumbered.png")) && File.Exists(Path.Combine(data, "Catcolored.png")));
        Assert.Contains("Activity.ChaPing()", Output);
        Run("click GameManager BackShareArrow");
        Assert.Null(Find("ShareWindow"));

        Run("click GameManager BackArrow");
        // The gallery thumbnail shows the painted square, and reopening restores the painting: red
        // in both layers and 8 colliders.
        Assert.Equal(Red, Find("CatImage").GetComponent<Image>().sprite.texture.GetPixel(0, 0));
        Open("Cat");
        Assert.Equal((Red, Red, 8), (Layer("BlackArt").GetPixel(0, 0), Layer("Art").GetPixel(0, 0), Board.numberOfColliders));
    }

    /// <summary>
    /// Samples the bottom-left pixel of a Cat square on BlackArt2 and rounds its alpha to two
    /// places, so 0.3 compares exactly.
    /// </summary>
    static float Overlay(int column, int row) => System.MathF.Round(Layer("BlackArt2").GetPixel(column * 22, row * 22).a, 2);
}
