// The two scenes that the scripts load by index, built as the editor would hold them: the objects, names,
// tags and components that src/ looks up, with the scripts' fields set as the inspector would set them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Scene 0 is one object holding jinrubtn. The lambda builds it only when the scene is
        // loaded.
        Player.scenes[0] = () => Make("Menu", null, null, typeof(jinrubtn));
        Player.scenes[1] = Gallery;
    }

    static void Gallery()
    {
        // PinchZoom and MoveCamera start disabled, so Player.Frame gives them neither Start nor
        // Update until something enables them.
        GameObject camera = Make("Main Camera", "MainCamera", null, typeof(Camera), typeof(PinchZoom), typeof(MoveCamera));
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<Camera>().orthographicSize = 12;
        camera.GetComponent<PinchZoom>().enabled = false;
        camera.GetComponent<MoveCamera>().enabled = false;
        foreach (string layer in new[] { "Art", "BlackArt", "BlackArt2", "ColoredArt" })
        {
            Make(layer, layer, null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
        }
        // AddComponent calls a script's Awake at once, so Rigidbody2D must be on Art before
        // MoveArt is added if MoveArt looks it up in Awake.
        GameObject.FindGameObjectWithTag("Art").AddComponent<Rigidbody2D>().gameObject.AddComponent<MoveArt>();
        Make("InitialCollider", "InitialCollider", null);
        Make("Back", "Back", null, typeof(SpriteRenderer));
        Make("Canvas", "Canvas", null, typeof(Canvas)).GetComponent<Canvas>().enabled = false;
        Make("Audio", "Audio", null, typeof(AudioSource));
        Make("Music", null, null, typeof(AudioSource));
        Make("PixelBanner", null, null);

        SetPixel board = Make("GameManager", "GameManager", null, typeof(SetPixel)).GetComponent<SetPixel>();
        board.enabled = false;
        // A 38-pixel square gives a 0.38 by 0.38 collider, at 100 pixels a unit.
        board.coll = Square("coll", 38);
        board.coll22 = Square("coll22", 22);
        board.colorButtonsObjects = Hidden(Make("ColorButtons", null, null));
        Transform buttons = board.colorButtonsObjects.transform;
        // The null entry makes an untagged panel named MoreColors. All four panels start inactive
        // under ColorButtons.
        board.pannelsWithColors = new[] { "FiveColors", "EightColors", "TwentyColors", null }.Select(tag => Hidden(Make(tag ?? "MoreColors", tag, buttons))).ToArray();
        // Enough buttons for the largest palette, each under a parent of its own.
        board.colorButtons = Enumerable.Range(0, 30).Select(i => Make("Color" + i, null, Make("ColorButton" + i, null, buttons).transform, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>()).ToArray();
        foreach (Button button in board.colorButtons)
        {
            button.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
        }
        board.finishArt = Hidden(Make("FinishArt", null, null));
        board.backArrow = Hidden(Make("BackArrow", null, null));
        board.shareWindow = Hidden(Make("ShareWindow", null, null));
        Make("ShareImage", "ShareImage", board.shareWindow.transform, typeof(Image));
        foreach (var (objectName, app) in new[] { ("ShareInstagram", "instagram"), ("ShareFacebook", "facebook"), ("Share", "") })
        {
            Make(objectName, null, board.shareWindow.transform, typeof(NativeShareScript)).GetComponent<NativeShareScript>().name = app;
        }

        MyWorks works = Make("MyWorks", null, null, typeof(MyWorks)).GetComponent<MyWorks>();
        works.arts = Make("AllArts", "AllArts", null);
        works.settings = Hidden(Make("Settings", null, null));
        // Each toggle's tag equals its name, which the toggle command finds by tag. Because
        // Settings is inactive, those lookups give null until Settings is activated.
        foreach (string toggle in new[] { "VibrationOnError", "VibrationOnColoring", "Sound" })
        {
            Make(toggle, toggle, works.settings.transform, typeof(Toggle));
        }
        works.banner = Make("Banner", null, null);
        // Cat uses 22-pixel squares and Unicorn 38-pixel squares, matching the two collider
        // prefabs.
        foreach (var (picture, pixels) in new[] { ("Cat", 22), ("Unicorn", 38) })
        {
            ArtSettings art = Make(picture, null, works.arts.transform, typeof(ArtSettings), typeof(BoxCollider2D)).GetComponent<ArtSettings>();
            art.nameOfNumberedArt = picture + "Numbered";
            art.nameOfBlackArt = picture + "Black";
            art.nameOfColoredArt = picture + "Colored";
            art.nameOfBlackArt2 = picture + "Black2";
            art.maxCameraSize = 12;
            art.minCameraSize = 2;
            art.sizeOfSquareInPixels = pixels;
            // The art is drawn centred on the origin at 100 pixels a unit: the first collider sits on its bottom-left square.
            Texture2D numbered = Resources.Load<Sprite>(art.nameOfNumberedArt).texture;
            // For a 440-pixel-wide image with 22-pixel squares, x is (22 - 440) / 200 = -2.09,
            // half a square in from the left edge at -2.2. A missing sprite makes Load return
            // null, and .texture throws.
            art.coordonatesOfCollider = new Vector2((pixels - numbered.width) / 200f, (pixels - numbered.height) / 200f);
            Make(picture + "Image", null, works.arts.transform, typeof(Image)).GetComponent<Image>().sprite = Resources.Load<Sprite>(art.nameOfBlackArt);
        }
    }

    /// <summary>
    /// Player.Prefab takes the object out of the scene, so Find never returns it and Frame never
    /// updates it; only its clones play.
    /// </summary>
    static BoxCollider2D Square(string name, int pixels)
    {
        BoxCollider2D box = Player.Prefab(Make(name, null, null, typeof(BoxCollider2D), typeof(ColliderSquare))).GetComponent<BoxCollider2D>();
        box.size = new Vector2(pixels / 100f, pixels / 100f);
        return box;
    }

    /// <summary>
    /// The constructor adds the components and runs their Awake before the initializer sets the tag
    /// and before SetParent. Awake therefore sees the tag "Untagged" and no parent.
    /// </summary>
    static GameObject Make(string name, string tag, Transform parent, params Type[] components)
    {
        var gameObject = new GameObject(name, components) { tag = tag ?? "Untagged" };
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    /// <summary>
    /// Deactivation comes after Make, so these objects' scripts have already run Awake.
    /// </summary>
    static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }
}
