using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One per gallery picture. It holds that picture's art names, zoom range and square size, and
/// ClickPicture copies them into SetPixel and the camera scripts.
/// </summary>
public class ArtSettings : MonoBehaviour
{  
    public string nameOfNumberedArt;//variabila realizata in special pentru cand owner face source change in Numbered ca sa ii aleaga apoi automat tot samu art de io source BlackArt
    public string nameOfBlackArt;//variabila realizata in special pentru cand owner face source change in BlackArt ca sa ii aleaga apoi automat tot samu art de io source BlackArt 
    public string nameOfColoredArt;//variabila realizata in special pentru cand owner face source change in Numbered ca sa ii aleaga apoi automat tot samu art de io source ColoredArt
    public string nameOfBlackArt2;//variabila realizata in special pentru cand owner face source change in Numbered ca sa ii aleaga apoi automat tot samu art de io source 

    public float maxCameraSize;
    public float minCameraSize;//aici se seteaza zoom-ul pentru fiecare picture avand in vedere ca mari nu pot fi ajustate toate la o cam
    public int sizeOfSquareInPixels;//aici e marimea patratu care se face pt fiecare art in parte


    public Vector2 coordonatesOfCollider;

    private BoxCollider2D c;
    private GameObject gameManager;
    private Touch touch;
    private GameObject initialCollider;
    private void Start()
    {
        c = GetComponent<BoxCollider2D>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        initialCollider = GameObject.FindGameObjectWithTag("InitialCollider");
        // Clones stop here, after the lookups, so ClickPicture still works on them, but they never
        // reload a saved colouring.
        if (gameObject.name.Contains("(Clone)"))
        {
            return;
        }
        // Needs an active object named this object's name plus "Image", with an Image and a
        // sprite. GameObject.Find returns null otherwise, and this line throws.
        Texture2D texture = GameObject.Find(gameObject.name + "Image").GetComponent<Image>().sprite.texture;

        // The saved file is persistentDataPath/<object name>colored.png. NativeShareScript
        // rebuilds the same path from SetPixel.nameArt, which ClickPicture sets to this name, so
        // the two must stay in step.
        if (File.Exists(Application.persistentDataPath + "/" + gameObject.name + "colored.png"))//aici daca deja exista face set la G.O de tipu ala de face apply la imaginea data
        {
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + gameObject.name + "colored.png");
            // LoadImage replaces the texture contents in place, so every sprite drawing from this
            // texture shows the saved colouring.
            texture.LoadImage(bytes);
            texture.Apply();
        }
    }
    public void ClickPicture()
    {
        initialCollider.transform.position = new Vector3(coordonatesOfCollider.x, coordonatesOfCollider.y, 0);
        // This runs before MyWorks is deactivated below, because GameObject.Find and
        // FindGameObjectWithTag only see active objects.
        if (GameObject.Find("MyWorks").GetComponent<MyWorks>().arts.activeSelf)//daca arts activ atunci se va opri GO AllArts mai apoi pt ca sa se arate asta
        {
            GameObject.FindGameObjectWithTag("AllArts").SetActive(false);
        }
        if (GameObject.Find("MyWorks").activeSelf)
        {
            GameObject.Find("MyWorks").SetActive(false);
        }
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PinchZoom>().enabled = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MoveCamera>().enabled = true;
        // Each picture opens fully zoomed out at its own maxCameraSize. PinchZoom's range is then
        // set to this picture's limits.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().orthographicSize = maxCameraSize;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PinchZoom>().maxOrthographicSize = maxCameraSize;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PinchZoom>().minOrthographicSize = minCameraSize;
        GameObject.FindGameObjectWithTag("Back").GetComponent<SpriteRenderer>().color = Color.white;
        gameManager.GetComponent<SetPixel>().enabled = true;
        GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.FindGameObjectWithTag("BlackArt2").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.FindGameObjectWithTag("ColoredArt").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.FindGameObjectWithTag("Art").GetComponent<SpriteRenderer>().enabled = true;
        // nameArt is the object name, which gives the save and share file path. The other names
        // select the layers.
        gameManager.GetComponent<SetPixel>().nameArt = this.gameObject.name;
        gameManager.GetComponent<SetPixel>().nameOfArt = nameOfNumberedArt;
        gameManager.GetComponent<SetPixel>().nameOfBlackArt = nameOfBlackArt;
        gameManager.GetComponent<SetPixel>().nameOfBlackArt2 = nameOfBlackArt2;
        gameManager.GetComponent<SetPixel>().nameOfColoredArt = nameOfColoredArt;
        gameManager.GetComponent<SetPixel>().squareSizeInPixels = sizeOfSquareInPixels;
        GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>().enabled = true;
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        // Find only sees active objects, so PixelBanner must be active when a picture is opened.
        GameObject.Find("PixelBanner").SetActive(false);
    }
}
