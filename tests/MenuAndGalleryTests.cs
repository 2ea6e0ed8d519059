/*
 * Checks the start menu, the gallery tabs, the settings toggles, opening a picture and restoring
 * saved works, using scene loads and click commands. Results come from scene objects, PlayerPrefs
 * and the captured Output, where Activity calls and audio plays are echoed. Several tests set
 * PlayerPrefs and then call Load(1) again, because the gallery reads them only while the scene
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuAndGalleryTests : GameTest
{
    [Fact]
    public void StartMenuOpensTheGalleryAndReachesTheActivity()
    {
        // Scene 0 is the start menu, and it replaces the scene 1 that GameTest loaded.
        Load(0);
        // Each menu button is expected to reach a matching Activity call.
        Run("click Menu yinsi", "click Menu gengduo", "click Menu kefu");
        Assert.Contains("Activity.YinSi()", Output);
        Assert.Contains("Activity.MoreGame()", Output);
        Assert.Contains("Activity.KeFu()", Output);
        Run("click Menu jintu");
        Assert.Null(Find("Menu"));
        Assert.NotNull(Find("AllArts"));
    }

    [Fact]
    public void TabsShowAndHideArtsSettingsAndBanner()
    {
        Run("click MyWorks ClikMyWorks");
        // MyWorks hides all three objects, the more button shows only Settings, and Gallery brings
        // back the arts and the banner; each click plays a sound, three in all.
        Assert.Equal((false, false, false), (Find("AllArts") != null, Find("Settings") != null, Find("Banner") != null));
        Run("click MyWorks ClikMoreButton");
        Assert.Equal((false, true, false), (Find("AllArts") != null, Find("Settings") != null, Find("Banner") != null));
        Run("click MyWorks ClikGallery");
        Assert.Equal((true, false, true), (Find("AllArts") != null, Find("Settings") != null, Find("Banner") != null));
        Assert.Equal(3, Count("Audio: play"));
    }

    [Fact]
    public void SettingsStoreTheTogglesAndMuteTheSound()
    {
        // The first start stores error vibration off and sound on; a later start keeps what is stored.
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("VibrationOnError", -1), PlayerPrefs.GetInt("Sound", -1)));
        PlayerPrefs.SetInt("VibrationOnError", 1);
        // Reloading must keep the stored 1 and not restore the default.
        Load(1);
        Assert.Equal(1, PlayerPrefs.GetInt("VibrationOnError"));

        Run("click MyWorks ClikMoreButton");
        Assert.True(Toggle("VibrationOnError").isOn && Toggle("Sound").isOn && !Toggle("VibrationOnColoring").isOn);
        // Each toggle flips its stored value, and turning Sound off mutes both Audio and Music.
        Run("toggle VibrationOnError", "toggle VibrationOnColoring", "toggle Sound");
        Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("VibrationOnError"), PlayerPrefs.GetInt("VibrationOnColoring"), PlayerPrefs.GetInt("Sound")));
        Assert.True(Audio("Audio").mute && Audio("Music").mute);

        // With settings closed, Audio follows Sound and Music does not; open, the toggles are redrawn from PlayerPrefs.
        Run("click MyWorks ClikGallery");
        PlayerPrefs.SetInt("Sound", 1);
        // One frame passes so that the scene picks up the new Sound value.
        Run("wait 1");
        Assert.True(!Audio("Audio").mute && Audio("Music").mute);
        PlayerPrefs.SetInt("VibrationOnColoring", 0);
        Run("click MyWorks ClikMoreButton");
        Assert.True(!Toggle("VibrationOnColoring").isOn && Toggle("Sound").isOn && !Audio("Music").mute);
    }

    [Fact]
    public void OpeningAPictureHandsItsSettingsToTheBoardAndCamera()
    {
        Open("Unicorn");
        SetPixel board = Board;
        Assert.True(board.enabled);
        // Every layer name is the picture name plus a suffix, and the square size matches the
        // 38-pixel squares Art drew.
        Assert.Equal(("Unicorn", "UnicornNumbered", "UnicornBlack", "UnicornBlack2", "UnicornColored", 38),
            (board.nameArt, board.nameOfArt, board.nameOfBlackArt, board.nameOfBlackArt2, board.nameOfColoredArt, board.squareSizeInPixels));
        PinchZoom zoom = Camera.GetComponent<PinchZoom>();
        Assert.True(zoom.enabled && Camera.GetComponent<MoveCamera>().enabled);
        // The camera starts at its maximum of 12, with a minimum of 2.
        Assert.Equal((12f, 12f, 2f), (Camera.orthographicSize, zoom.maxOrthographicSize, zoom.minOrthographicSize));
        // Unicorn is two 0.38-unit squares wide, so its left column's centre sits at -0.19.
        Assert.Equal(-0.19f, GameObject.FindGameObjectWithTag("InitialCollider").transform.position.x, 3);
        // Opening a picture removes the gallery UI.
        Assert.True(Find("AllArts") == null && Find("MyWorks") == null && Find("PixelBanner") == null);
    }

    [Fact]
    public void MyWorksComeBackAsClonesTwoToARowThatOpenTheirPicture()
    {
        PlayerPrefs.SetString("MyWork1", "Cat");
        PlayerPrefs.SetString("MyWork2", "Unicorn");
        PlayerPrefs.SetString("MyWork3", "Cat");
        // Three works with Cat listed twice; the reload makes the gallery build a clone for each.
        PlayerPrefs.SetInt("NumberOfMyWorks", 3);
        Load(1);
        GameObject first = Find("Cat(Clone)");
        Assert.Same(Find("MyWorks").transform, first.transform.parent);
        // Works sit two to a row at the same y, about 50 apart in x; the third starts the next row
        // about 28 lower.
        AssertAt(first, -24.81189f, 251.8446f);
        AssertAt(Find("Unicorn(Clone)"), 25.19919f, 251.8446f);
        // Hiding the first Cat clone makes Find return the second one, in the row below.
        first.SetActive(false);
        AssertAt(Find("Cat(Clone)"), -24.81189f, 223.8248f);

        Run("click MyWorks ClikMyWorks", "click Unicorn(Clone) ClickPicture");
        Assert.Equal(("Unicorn", 4), (Board.nameArt, Board.numberOfColliders));
        // A work already listed is not recorded again.
        Run("tap 540 960");
        Assert.Equal(3, PlayerPrefs.GetInt("NumberOfMyWorks"));
    }

    static void AssertAt(GameObject work, float x, float y)
    {
        // Positions are compared to four decimal places.
        Assert.Equal(x, work.transform.position.x, 4);
        Assert.Equal(y, work.transform.position.y, 4);
    }

    static Toggle Toggle(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<Toggle>();
    static AudioSource Audio(string name) => Find(name).GetComponent<AudioSource>();
}
