/*
 * Exercises the game's Android bridge through scripted play. Each test either opens a picture or
 * calls AndroidTool.single directly. It then checks files in the temporary data folder and the
 * Activity calls echoed to the captured console Output. GameTest rebuilds the art and loads scene
 * 1 before every test, so Output holds only that test's calls. The ad test also checks that a
 * removed callback stays detached, and the channel theory feeds IniVersion through an environment
 * variable before UpdateVersion sets two buttons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AndroidTests : GameTest
{
    [Fact]
    public void SaveImageWritesThePaintedPictureToTheGallery()
    {
        Open("Cat");
        // Tap(-1, -1) paints Cat's bottom-left red square before saving, so the saved PNG is red
        // at its origin and white 22 pixels along, where the blue square is still unpainted.
        Run(Tap(-1, -1), "click GameManager SaveImage");
        var saved = new Texture2D(0, 0);
        saved.LoadImage(File.ReadAllBytes(Path.Combine(data, "Gallery", "Cat.png")));
        Assert.Equal((Red, Color.white), (saved.GetPixel(0, 0), saved.GetPixel(22, 0)));
        Assert.Contains("Activity.ChaPing()", Output);
    }

    [Fact]
    public void ShareSendsTheSavedPictureToTheChosenAppOneShareAtATime()
    {
        Open("Cat");
        // The second Instagram press comes before any wait and is expected to add no share, and
        // the plain Share button is expected to name no package.
        Run("click GameManager ShareWindow", "click ShareInstagram ShareBtnPress", "click ShareInstagram ShareBtnPress", "wait 100",
            "click ShareFacebook ShareBtnPress", "wait 100", "click Share ShareBtnPress", "wait 100");
        string[] shares = Output.Split('\n').Where(line => line.StartsWith("Activity.startActivity")).ToArray();
        // The doubled braces keep {0} as a slot that each app fills below, and the stream is the
        // Catcolored.png the share window writes to the data folder.
        string intent = $"action=android.intent.action.SEND, type=image/png, package={{0}}, stream=file://{data}/Catcolored.png, text=Share your image";
        Assert.Equal(new[] { "com.instagram.android", "com.facebook.katana", "" }.Select(app => $"Activity.startActivity(chooser \"Share your image\" of Intent({string.Format(intent, app)}))"), shares);
    }

    [Fact]
    public void BackReloadsTheGalleryAndKeepsAndroidObj()
    {
        // The reference is taken before opening the picture so that, after going back, the test
        // can show the same singleton and its AndroidObj outlived the scene change.
        AndroidTool android = AndroidTool.single;
        Open("Cat");
        Run("click GameManager BackArrow");
        Assert.NotNull(Find("AllArts"));
        Assert.False(Board.enabled);
        Assert.Contains("Activity.ChaPing()", Output);
        Assert.True(android == AndroidTool.single && Find("AndroidObj") != null);
    }

    [Fact]
    public void AdCallbacksRunWhenTheVideoReportsBack()
    {
        int watched = 0;
        AndroidTool.AdCallBack reward = () => watched++;
        // The reward is expected to run at once, next to a GameVideo1 call to the Activity.
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, reward);
        Assert.Equal(1, watched);
        Assert.Contains("Activity.GameVideo1(1)", Output);
        AndroidTool.single.RemoveEvent(AndroidToolEnum.VideoClick, reward);
        // Once the reward is removed, a success message from the Android side throws and the
        // counter stays at 1.
        Assert.ThrowsAny<Exception>(() => Find("AndroidObj").SendMessage("AdSuccessCallBack", "1"));
        Assert.Equal(1, watched);

        AndroidTool.single.Ad2Func();
        AndroidTool.single.Ad3Func();
        AndroidTool.single.ExitCallBack();
        AndroidTool.single.TimerAD();
        AndroidTool.single.DeleteAllAD();
        Assert.All(new[] { "ChaPing", "BtnChaPing", "U3DToAndroidExit", "TimerAD", "DeleteAllAD" }, call => Assert.Contains($"Activity.{call}()", Output));
    }

    [Theory]
    [InlineData("Vivo", true, false)]
    [InlineData("Oppo", true, true)]
    [InlineData("Other", false, false)]
    public void TheChannelShowsItsButtons(string channel, bool kefu, bool moreGame)
    {
        // The variable is cleared straight after IniVersion so that it cannot reach later tests:
        // Vivo shows only kefu, Oppo shows both buttons, and any other channel shows neither.
        Environment.SetEnvironmentVariable("ANDROID_CHANNEL", channel);
        AndroidTool.single.IniVersion();
        Environment.SetEnvironmentVariable("ANDROID_CHANNEL", null);
        Assert.Equal(channel, PlayerPrefs.GetString("VersionNum"));
        var buttons = new[] { new GameObject("kefu"), new GameObject("moregame") };
        Array.ForEach(buttons, button => button.SetActive(false));
        AndroidTool.single.UpdateVersion(buttons[0], buttons[1]);
        Assert.Equal((kefu, moreGame), (buttons[0].activeSelf, buttons[1].activeSelf));
    }
}
