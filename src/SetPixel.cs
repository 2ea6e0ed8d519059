/*
 * Runs a pixel-art coloring board. Start loads four sprites (numbered art, black art, colored art
 * and an overlay), restores saved progress from persistentDataPath, then scans the numbered
 * texture in squareSizeInPixels blocks to record each square's corner and target color, spawns
 * colliders for unpainted squares and finally clears the overlay. Update compares
 * numberOfColliders with the square count to record the art in PlayerPrefs "my works" once and to
 * show the finish panel once the count is zero. Color buttons call SetColorSquare, which defers
 * HighlightCells to the next Update; HighlightCells and ColorSquare share the notMatchColor and
 * alphaChannel fields, so ColorSquare's effect depends on what was set before calling it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System;
using UnityEngine.UI;

public class SetPixel : MonoBehaviour
{
    public string nameArt;
    public string nameOfArt;
    public string nameOfBlackArt;
    public string nameOfBlackArt2;
    public string nameOfColoredArt;
    public Collider2D coll;
    public Collider2D coll22;
    public GameObject colorButtonsObjects;
    public GameObject finishArt;
    public GameObject backArrow;
    [HideInInspector]
    public int indexOfFoundedSquare;
    [HideInInspector]
    public Color colorSquare;
    [HideInInspector]
    public List<Color> colorList;
    [HideInInspector]
    public int squareSizeInPixels;
    [HideInInspector]
    public List<Vector2> listPositionSquares;
    public Button[] colorButtons;
    public GameObject[] pannelsWithColors;
    [HideInInspector]
    public int diffPosX;
    [HideInInspector]
    public int diffPosY;
    [HideInInspector]
    public bool notMatchColor;
    [HideInInspector]
    public bool paintWindow;

    Touch touch;
    Camera cam;
    Vector3 screenToWorld;
    Vector3 texPosToWorld;

    GameObject startPosCollider;
    float positionColliderX;
    float positionColliderY;

    int screenHeight;
    int screenWidth;
    int indexOfSquare;
    int skipPixels;
    int goUpOneRowOfSquares;

    Texture2D tex;
    Texture2D texBlackArt;
    Texture2D texColoredArt;
    Texture2D texBlackArt2;

    float xCol;
    float yCol;
    int lastIndexOfColor;
    Color lastColor;
    bool colorNumberedArt;
    bool changeHighlight;

    int myWorks;
    bool savedInMyWorks;
    [HideInInspector]
    public bool artWasChanged;
    int y;
    int skipPixels2;

    /// <summary>
    /// Overlay alpha used by ColorSquare in highlight mode; HighlightCells sets 0 to clear and 0.3
    /// to highlight.
    /// </summary>
    float alphaChannel = 0.25f;
    [HideInInspector]
    public List<Color> listColorSquares;
    [HideInInspector]
    public bool artIsChanged;
    [HideInInspector]
    public int numberOfColliders;

    bool checkFinishArt = false;
    // Start is called before the first frame update
    void Start()
    {
        SpriteRenderer initialArt = GameObject.FindGameObjectWithTag("Art").GetComponent<SpriteRenderer>();
        SpriteRenderer blackArt = GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>();
        SpriteRenderer coloredArt = GameObject.FindGameObjectWithTag("ColoredArt").GetComponent<SpriteRenderer>();
        SpriteRenderer blackArt2 = GameObject.FindGameObjectWithTag("BlackArt2").GetComponent<SpriteRenderer>();

        initialArt.sprite = Resources.Load<Sprite>(nameOfArt);
        blackArt.sprite = Resources.Load<Sprite>(nameOfBlackArt);
        coloredArt.sprite = Resources.Load<Sprite>(nameOfColoredArt);
        blackArt2.sprite = Resources.Load<Sprite>(nameOfBlackArt2);

        tex = initialArt.sprite.texture;
        texBlackArt = blackArt.sprite.texture;
        texColoredArt = coloredArt.sprite.texture;
        texBlackArt2 = blackArt2.sprite.texture;

        colorSquare = Color.yellow;




        colorButtonsObjects.SetActive(true);
        backArrow.SetActive(true);

        cam = Camera.main;
        startPosCollider = GameObject.FindGameObjectWithTag("InitialCollider");

        xCol = tex.width * -4.892f / 836; // Convert the lateral distance from pixels to game units
        yCol = tex.height * 1.339f / 836; // Convert the lateral distance from pixels to game units
        positionColliderX = startPosCollider.transform.position.x;
        positionColliderY = startPosCollider.transform.position.y;
        Debug.Log(cam.WorldToScreenPoint(new Vector3(positionColliderX, positionColliderY, 0)));
        // Integer division happens before FloorToInt, e.g. a 1080-wide screen with an 836-wide
        // texture gives (1080 - 836) / 2 = 122.
        diffPosX = Mathf.FloorToInt((Screen.width - tex.width) / 2);
        diffPosY = Mathf.FloorToInt((Screen.height - tex.height) / 2);

        colorList = FindColorList(texColoredArt);

        // The first color starts selected; shrinking its button to 35x35 matches SetColorSquare's
        // selected size, and lastIndexOfColor defaults to 0 to agree with it.
        colorSquare = colorList[0];
        colorButtons[0].GetComponent<RectTransform>().sizeDelta = new Vector2(35, 35);


        changeHighlight = false;
        artIsChanged = false;
        colorNumberedArt = false;

        SetButtonsColor();

        // Splitting on "(" keeps only the text before it, e.g. "Cat(Clone)" becomes "Cat", so save
        // files and My Works entries use the base name.
        if (nameArt.Contains("(Clone)"))
        {
            string[] splitArray = nameArt.Split(char.Parse("("));
            nameArt = splitArray[0];
        }

        // Saved progress puts colored.png into the black art and numbered.png into the numbered
        // art, the same pairing UploadPNG writes.
        if (File.Exists(Application.persistentDataPath + "/" + nameArt + "colored.png"))
        {
            byte[] coloredArtPer = File.ReadAllBytes(Application.persistentDataPath + "/" + nameArt + "colored.png");
            byte[] blackArtPer = File.ReadAllBytes(Application.persistentDataPath + "/" + nameArt + "numbered.png");

            texBlackArt.LoadImage(coloredArtPer);
            tex.LoadImage(blackArtPer);
            texBlackArt.Apply();
            tex.Apply();
        }

        indexOfSquare = 0;
        skipPixels = 0;
        y = 0;
        numberOfColliders = 0;

        // Walks one row of squares at a time; skipPixels counts down so only the first pixel of
        // each block is sampled. With size 38: x = 0 samples and sets skipPixels to 38, the
        // decrement leaves 37, x = 1..37 bring it to 0, and x = 38 samples again.
        while (y < tex.height)
        {
            for (int x = 0; x < tex.width; x++)
            {
                #region Transform picture into a game board
                // Check for colors to make a game board
                if (tex.GetPixel(x, y).a > 0 && skipPixels <= 0)
                {
                    listPositionSquares.Add(new Vector2(x, y));
                    listColorSquares.Add(texColoredArt.GetPixel(x, y));
                    // A square gets a collider while its black-art pixel still equals the
                    // overlay's, or always when nameArt is "Unicorn"; squares already painted in a
                    // loaded save therefore get none.
                    if(texBlackArt.GetPixel(x, y) == texBlackArt2.GetPixel(x, y) || nameArt == "Unicorn")
                    {
                        // Instantiate colliders as the black squares
                        if (squareSizeInPixels == 38)
                        {
                            GameObject collGo = Instantiate(coll, new Vector3(positionColliderX, positionColliderY, 0), Quaternion.identity).gameObject;
                            collGo.GetComponent<ColliderSquare>().index = indexOfSquare;
                        }
                        else
                        {
                            GameObject collGo = Instantiate(coll22, new Vector3(positionColliderX, positionColliderY, 0), Quaternion.identity).gameObject;
                            collGo.GetComponent<ColliderSquare>().index = indexOfSquare;
                        }
                        numberOfColliders++;
                    }
                    // Counts every opaque square, collider or not, so collider indexes line up
                    // with listPositionSquares.
                    indexOfSquare++;
                }


                // The collider X advances once per block even for transparent blocks, keeping
                // world positions aligned with the pixel grid.
                if (skipPixels <= 0)
                {
                    // Game units distance from one square to laterally
                    if (squareSizeInPixels == 38)
                    {
                        positionColliderX = positionColliderX + 0.3795f;
                    }
                    else
                    {
                        positionColliderX = positionColliderX + 0.22f;
                    }
                    
                    skipPixels = squareSizeInPixels;
                }


                skipPixels--;
                #endregion

            }
            y = y + squareSizeInPixels;
            // Game units distance to bottom
            if (squareSizeInPixels == 38)
            {
                positionColliderY = positionColliderY + 0.38f;
            }
            else
            {
                positionColliderY = positionColliderY + 0.22f;
            }
            // Each row restarts at the initial collider's X, and skipPixels is reset so the next
            // row samples at x = 0.
            positionColliderX = startPosCollider.transform.position.x;
            skipPixels = 0;
        }


        // Make the invisible picture 100% transparent
        for (int y = 0; y < texBlackArt2.height; y++)
        {
            for (int x = 0; x < texBlackArt2.width; x++)
            {
                texBlackArt2.SetPixel(x, y, new Color(0f, 0f, 0f, 0));
            }
        }
        texBlackArt2.Apply();
    }

    // Update is called once per frame
    void Update()
    {
        screenHeight = Screen.height;
        screenWidth = Screen.width;

        // The highlight refresh runs once per SetColorSquare call, on the next frame.
        if (changeHighlight)
        {
            HighlightCells();
            changeHighlight = false;
        }

        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
        }

        Vector2 mp = Input.mousePosition;


        // True as soon as any square lacks a collider, including squares painted in a loaded save;
        // artWasChanged limits the save to once per instance.
        if (numberOfColliders < listPositionSquares.Count && !artWasChanged)
        {
            SaveArtInMyWorks(nameArt);
            artWasChanged = true;
        }

        // The finish panel appears once, immediately if the art loaded with no unpainted squares.
        if (numberOfColliders == 0 && !checkFinishArt)
        {
            finishArt.SetActive(true);
            checkFinishArt = true;
        }
    }

    /// <summary>
    /// Writes a full square block at the stored corner. A match paints the color into tex and texBlackArt
    /// and clears the overlay; otherwise only the overlay gets the color with alphaChannel as
    /// alpha, used for highlighting.
    /// </summary>
    public void ColorSquare(int indexOfSquare, Color color)
    {
        // Each array holds squareSizeInPixels squared entries, e.g. 38 * 38 = 1444, filling
        // exactly one block at the stored corner.
        Color[] arrayOfColorPixelsFinal = Enumerable.Repeat(color, squareSizeInPixels * squareSizeInPixels).ToArray();
        Color[] arrayOfColorPixels = Enumerable.Repeat(new Color(1f, 1f, 1f, 0f), squareSizeInPixels * squareSizeInPixels).ToArray();

        if(!notMatchColor)
        {
            tex.SetPixels(Mathf.FloorToInt(listPositionSquares[indexOfSquare].x), Mathf.FloorToInt(listPositionSquares[indexOfSquare].y), squareSizeInPixels, squareSizeInPixels, arrayOfColorPixelsFinal);
            texBlackArt.SetPixels(Mathf.FloorToInt(listPositionSquares[indexOfSquare].x), Mathf.FloorToInt(listPositionSquares[indexOfSquare].y), squareSizeInPixels, squareSizeInPixels, arrayOfColorPixelsFinal);
            // Transparent white clears the overlay block so any highlight on a painted square
            // disappears.
            texBlackArt2.SetPixels(Mathf.FloorToInt(listPositionSquares[indexOfSquare].x), Mathf.FloorToInt(listPositionSquares[indexOfSquare].y), squareSizeInPixels, squareSizeInPixels, arrayOfColorPixels);
        }
        else
        {
            arrayOfColorPixels = Enumerable.Repeat(new Color(color.r, color.g, color.b, alphaChannel), squareSizeInPixels * squareSizeInPixels).ToArray();
            texBlackArt2.SetPixels(Mathf.FloorToInt(listPositionSquares[indexOfSquare].x), Mathf.FloorToInt(listPositionSquares[indexOfSquare].y), squareSizeInPixels, squareSizeInPixels, arrayOfColorPixels);
        }

        // All three textures are uploaded on every call, whichever branch ran.
        tex.Apply();
        texBlackArt.Apply();
        texBlackArt2.Apply();
    }


    /// <summary>
    /// Subtracts the centering offsets to get a texture pixel, and for points inside the texture
    /// keeps the last square in scan order whose corner is strictly below and left of it; points
    /// outside the texture give -1.
    /// </summary>
    int FindTheClosetCoordonates(Vector2 touchPosition, int diffPosX, int diffPosY)
    {
        Vector2 touchPositionResult;
        int squareNumber = -1;
        touchPositionResult.x = touchPosition.x - diffPosX;
        touchPositionResult.y = touchPosition.y - diffPosY;
        if (touchPositionResult.x >= 0 && touchPositionResult.y >= 0 && touchPositionResult.x < tex.width && touchPositionResult.y < tex.height)
        {
            for(int i = 0; i < listPositionSquares.Count; i++)
            {
                if (listPositionSquares[i].x<touchPositionResult.x && listPositionSquares[i].y<touchPositionResult.y)
                {
                    squareNumber = i;
                }
            }
        }

        if (squareNumber != (listPositionSquares.Count - 1))
        {
            return squareNumber;
        }
        else
        {
            return -1;
        }
    }
    
    // Find the color in image
    List<Color> FindColorList(Texture2D tex)
    {
        // Gathers distinct colors in order of first appearance, which sets the button order and
        // colorList[0]; the first region adds the first opaque pixel, and the second samples one
        // pixel per block using a counter that drops only on opaque pixels. An all-transparent
        // texture yields an empty list.
        List<Color> arrayResult = new List<Color>();
        bool setColor = false;
        int finishSquaresPixels=0;
        

        #region Add the first color
        bool foundFirstColor = false;
        for (int y = 0; y < tex.height; y++)
        {
            for (int x = 0; x < tex.width; x++)
            {
                if (tex.GetPixel(x, y).a != 0)
                {
                    arrayResult.Add(tex.GetPixel(x, y));
                    foundFirstColor = true;
                    break;
                }
            }

            if (foundFirstColor)
            {
                break;
            }
        }
        #endregion

        #region Find the colors from image
        // Starting the counter at the full size skips the first opaque block of the first row,
        // whose color the first region normally already added; later rows reset it to 0 and sample
        // their first opaque pixel.
        finishSquaresPixels = squareSizeInPixels;
        for (int y = 0; y < tex.height; y++)
        {
            for (int x = 0; x < tex.width; x++)
            {
                if (tex.GetPixel(x, y).a > 0 && finishSquaresPixels <= 0)
                {
                    // setColor stays true only if the pixel differs from every collected color; a
                    // match breaks out with false.
                    for (int i = 0; i < arrayResult.Count; i++)
                    {
                        if (tex.GetPixel(x, y) != arrayResult[i])
                        {
                            setColor = true;
                        }
                        else
                        {
                            setColor = false;
                            break;
                        }
                    }
                    if (setColor)
                    {
                        arrayResult.Add(tex.GetPixel(x, y));
                    }
                    finishSquaresPixels = squareSizeInPixels;
                }
                if (tex.GetPixel(x, y).a != 0)
                {
                    finishSquaresPixels--;
                }
            }
            // With the loop's own y++, rows advance by squareSizeInPixels, as in the board scan.
            y = y + squareSizeInPixels - 1;
            finishSquaresPixels = 0;
            setColor = false;
        }
        #endregion

        return arrayResult;
    }


    void SetButtonsColor()
    {
        #region Set the buttons for colors position
        // Panels by count: up to 5 uses panel 0, 6 to 10 panel 1, 11 or more panel 2, and 21 or
        // more also panel 3, e.g. 25 colors activate panels 2 and 3.
        if (colorList.Count <= 5)
        {
            pannelsWithColors[0].SetActive(true);
        }
        if (colorList.Count >= 6 && colorList.Count <= 10)
        {
            pannelsWithColors[1].SetActive(true);
        }
        if (colorList.Count >= 11)
        {
            pannelsWithColors[2].SetActive(true);
        }
        if (colorList.Count >= 21)
        {
            pannelsWithColors[3].SetActive(true);
        }

        // colorButtons must have at least as many entries as colorList; above 20 colors no button
        // parent is moved.
        for (int i = 0; i < colorList.Count; i++)
        {
            colorButtons[i].GetComponent<Image>().color = colorList[i];

            if (colorList.Count <= 5)
            {
                colorButtons[i].transform.parent.SetParent(GameObject.FindGameObjectWithTag("FiveColors").transform);
            }
            if (colorList.Count >= 6 && colorList.Count <= 10)
            {
                colorButtons[i].transform.parent.SetParent(GameObject.FindGameObjectWithTag("EightColors").transform);
            }
            if (colorList.Count >= 11 && colorList.Count <= 20)
            {
                colorButtons[i].transform.parent.SetParent(GameObject.FindGameObjectWithTag("TwentyColors").transform);
            }
        }
        for (int i = colorList.Count; i < colorButtons.Length; i++)
        {
            colorButtons[i].gameObject.SetActive(false);
        }
        #endregion
    }

    public void SetColorSquare(int indexOfColor)
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();

        colorSquare = colorList[indexOfColor];
        // The previous button returns to 40x40 and the chosen one shrinks to 35x35 to mark it
        // selected.
        colorButtons[lastIndexOfColor].GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
        colorButtons[indexOfColor].GetComponent<RectTransform>().sizeDelta = new Vector2(35, 35);
        lastIndexOfColor = indexOfColor;
        changeHighlight = true;
    }

    public void BackArrow()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();

        SceneManager.LoadScene(1);
        AndroidTool.single.Ad2Func();
    }

    /// <summary>
    /// Runs with notMatchColor true so ColorSquare touches only the overlay: the first pass clears
    /// squares of the previous color with alpha 0, the second darkens squares of the new color at
    /// alpha 0.3, then the flag is reset for painting.
    /// </summary>
    void HighlightCells()
    {
        // Remove highlight cells
        notMatchColor = true;
        for (int i = 0; i < listColorSquares.Count; i++)
        {
            if (listColorSquares[i] == lastColor)
            {
                alphaChannel = 0f;
                ColorSquare(i, Color.black);
            }
        }

        // Highlight cells
        for (int i = 0; i < listColorSquares.Count; i++)
        {
            if (listColorSquares[i] == colorSquare)
            {
                // A painted square holds colorSquare in tex at its corner, written by
                // ColorSquare's match branch, so it is not highlighted again.
                if (tex.GetPixel(Mathf.FloorToInt(listPositionSquares[i].x), Mathf.FloorToInt(listPositionSquares[i].y)) != colorSquare)
                {
                    alphaChannel = 0.3f;
                    ColorSquare(i, Color.black);
                }
            }
        }

        lastColor = colorSquare;
        notMatchColor = false;
    }

    public void UploadPNG()
    {
        // Writes the numbered art and the black art to the files Start reads back as saved
        // progress.
        File.WriteAllBytes(Application.persistentDataPath + "/" + nameArt + "numbered.png", tex.EncodeToPNG());
        File.WriteAllBytes(Application.persistentDataPath + "/" + nameArt + "colored.png", texBlackArt.EncodeToPNG());
    }

    public GameObject shareWindow;
    public void ShareWindow()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();

        shareWindow.SetActive(true);
        finishArt.SetActive(false);
        GameObject.FindGameObjectWithTag("ShareImage").GetComponent<Image>().sprite = Resources.Load<Sprite>(nameOfBlackArt);
        // Progress is written to disk each time the share window opens.
        UploadPNG();

        AndroidTool.single.Ad2Func();
    }
    
    public void SaveImage()
    {
        AndroidTool.single.Ad2Func();
        // Sends the black art encoded as PNG, with nameArt as its name.
        GallerySaver.SavePictureToGallery(texBlackArt.EncodeToPNG(), nameArt);
    }

    public void BackShareArrow()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();

        shareWindow.SetActive(false);
    }

    public void ExitFinishArt()
    {
        finishArt.SetActive(false);
    }

    void ColorNumberedImage(Texture2D blackTex, int numberOfSquarePixels)
    {
        int finishSquaresPixels = 0;
        int y = 0;
        int squareNumber = 0;
        colorNumberedArt = true;
        while (y < blackTex.height)
        {
            for (int x = 0; x < blackTex.width; x++)
            {
                if (blackTex.GetPixel(x, y).a > 0 && finishSquaresPixels <= 0)
                {
                    if(blackTex.GetPixel(x, y) != texBlackArt2.GetPixel(x, y))
                    {
                        ColorSquare(squareNumber, blackTex.GetPixel(x, y));
                    }
                    squareNumber++;
                    finishSquaresPixels = numberOfSquarePixels;
                }
                if (blackTex.GetPixel(x, y).a != 0)
                {
                    finishSquaresPixels--;
                }
            }
            y = y + squareSizeInPixels;
            finishSquaresPixels = 0;
        }
        tex.Apply();
        colorNumberedArt = false;
    }

    void SaveArtInMyWorks(string initialWork)
    {
        bool alreadyExist = false;
        // Works are stored as MyWork1..MyWorkN with N under NumberOfMyWorks, which reads 0 when
        // absent; a name already listed is not added again, otherwise it goes in at N + 1.
        myWorks = PlayerPrefs.GetInt("NumberOfMyWorks");
        for(int i = 1; i <= myWorks; i++)
        {
            if(PlayerPrefs.GetString("MyWork" + i) == initialWork)
            {
                alreadyExist = true;
                break;
            }
        }

        if(!alreadyExist)
        {
            myWorks++;
            PlayerPrefs.SetString("MyWork" + myWorks, initialWork);
            PlayerPrefs.SetInt("NumberOfMyWorks", myWorks);
        }
        

        PlayerPrefs.Save();
    }
    
   
}
