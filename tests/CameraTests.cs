/*
 * Checks the camera with Cat open at size 12: pinch zoom within the picture's range, with BlackArt
 * fading as it zooms in; one-finger panning while zoomed in; and dragging the art, which is pulled
 * back inside its bounds. The constructor opens the picture after GameTest's setup, so each test
 * starts from the same view.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    public CameraTests() => Open("Cat");

    [Fact]
    public void APinchZoomsWithinThePictureRangeAndFadesBlackArt()
    {
        // Each of the five steps moves the fingers 2 pixels apart: the size falls by 1 a step.
        Run("pinch 300 310");
        Assert.Equal(7f, Camera.orthographicSize, 3);
        // At size 7 BlackArt's alpha is 5/5.54, and at the minimum size 2 it is 0.
        Assert.Equal(5f / 5.54f, BlackArtAlpha, 3);
        Run("pinch 300 400", "wait 100");
        Assert.Equal((2f, 0f), (Camera.orthographicSize, BlackArtAlpha));
        Run("pinch 300 200", "wait 100");
        // Zooming out approaches the maximum of 12 but stays just below it.
        Assert.InRange(Camera.orthographicSize, 11.75f, 11.999f);
    }

    [Fact]
    public void OneFingerPansTheCameraWhileZoomedInAndZoomedOutItRecentres()
    {
        Run("pinch 300 312", "drag 540 1000 640 1000");
        Assert.Equal(-0.72f, Camera.transform.position.x, 3);
        Run("drag 540 1000 540 100000");
        // A drag far past the picture only clamps y at -14, and x keeps -0.72.
        Assert.Equal((-0.72f, -14f), (Camera.transform.position.x, Camera.transform.position.y));
        // Steps of up to 0.25 toward the centre: both axes come back to 0 and stay there.
        Run("pinch 300 290", "wait 60");
        Assert.Equal((0f, 0f), (Camera.transform.position.x, Camera.transform.position.y));
    }

    [Fact]
    public void OneFingerDragsTheArtWhileZoomedInAndOutsideItsBoundsItIsNudgedBack()
    {
        Transform art = GameObject.FindGameObjectWithTag("Art").transform;
        Run("drag 540 1000 580 1000");
        // At the starting size a drag leaves the art in place.
        Assert.Equal(0f, art.position.x);
        Run("pinch 300 308", "drag 540 1000 580 1000");
        // The expected shift is the 40-pixel drag scaled by 16 units over the 1920-pixel screen
        // height.
        Assert.Equal(40 * 16f / 1920, art.position.x, 3);
        art.position = new Vector3(5f, -5f, 0);
        Run("wait 10");
        // Placed out of bounds, the art is eased back: after ten frames it has moved 0.24 in x and
        // 0.18 in y.
        Assert.Equal(4.76f, art.position.x, 3);
        Assert.Equal(-4.82f, art.position.y, 3);
    }

    static float BlackArtAlpha => GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().color.a;
}
