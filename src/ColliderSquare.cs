using UnityEngine;

/// <summary>
/// One per numbered square. index picks this square's expected colour in SetPixel.listColorSquares.
/// </summary>
public class ColliderSquare : MonoBehaviour
{
    public int index;

    private GameObject c;
    private GameObject art;
    private Camera cam;
    private Touch touch;
    private bool help;
    private bool vibrate;


    private int limitedScreen;
    private void Start()
    {
        if(c==null)
        {
            c = GameObject.FindGameObjectWithTag("MainCamera"); //main cam object
        }
        if(art==null)
        {
            art = GameObject.FindGameObjectWithTag("GameManager");
        }
        cam = c.GetComponent<Camera>();
        help = false;
    }

    void Update()
    {

        // The bottom quarter of the screen is left out. For a 1920 px tall screen, touches at y
        // 480 or below are ignored.
        limitedScreen = Mathf.FloorToInt(Screen.height / 4);

        if (Input.touchCount > 0)
        {
            // With no touches, touch keeps the last frame's value.
            touch = Input.GetTouch(0);
        }
        if ((Input.touchCount == 1 && (touch.phase != TouchPhase.Moved && touch.phase == TouchPhase.Ended && limitedScreen < touch.position.y)) || (help == true))
        {
            // Converts mouse screen position to world point.
            if (GetComponent<BoxCollider2D>().OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition)))

            // Check if this BoxCollider overlaps a point (Vector2)
            {
                // A hit counts as a match only when the square's expected colour equals the
                // selected colour.
                if (art.GetComponent<SetPixel>().listColorSquares[index] == art.GetComponent<SetPixel>().colorSquare)
                    //aici iei pozitia patratului pe care ai apasat si iei culoarea in functie de index-u patratului
                    //mai apoi daca color ul e equal atunci intri
                    // index e pozitia patratului in functie de filiera
                {
                    art.GetComponent<SetPixel>().notMatchColor = false;

                    art.GetComponent<SetPixel>().ColorSquare(index, art.GetComponent<SetPixel>().colorSquare);


                    // Disabling the collider stops a finished square from being hit again, so
                    // numberOfColliders drops only once per square.
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;


                    art.GetComponent<SetPixel>().numberOfColliders--;
                    if (Screen.height / 4f < touch.position.y)
                    {
                        // PlayerPrefs.GetInt returns 0 for a missing key, so this vibration is off
                        // until the toggle has been used.
                        if (PlayerPrefs.GetInt("VibrationOnColoring") == 1)
                        {
                            Handheld.Vibrate();
                        }
                    }
                }
                else
                {

                    // On a mismatch the collider stays enabled, so the square can be tried again.
                    art.GetComponent<SetPixel>().notMatchColor = true;
                    art.GetComponent<SetPixel>().ColorSquare(index, art.GetComponent<SetPixel>().colorSquare);
                    if (Screen.height / 4f < touch.position.y)
                    {
                        if (PlayerPrefs.GetInt("VibrationOnError") == 1)
                        {
                            Handheld.Vibrate();
                        }
                    }
                }
            }
        }

    }
}
