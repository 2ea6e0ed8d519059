using UnityEngine;
/// <summary>
/// Handles one-finger panning of the camera when zoomed in, and recentring when zoomed out.
/// </summary>
public class MoveCamera : MonoBehaviour
{
    private Vector3 startMousePos;
    private Camera cam;
    float limitedScreen;
    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {

        float minX = -14;//seturile minime de marginea pozei
        float maxX = 14;
        float minY = -14;
        float maxY = 14;
        float speed = 0.45f;
        //facem limitScreen fiindca ii prea mari face zoom cam mare aiurea cand dai si baga 3.5
        limitedScreen = Mathf.FloorToInt(Screen.height / 4);


        // Panning needs a size more than 5.5 below max. With a max of 12, only sizes under 6.5
        // pan.
        if (cam.GetComponent<PinchZoom>().maxOrthographicSize - 5.5f > cam.GetComponent<Camera>().orthographicSize && Input.touchCount == 1 )//daca avem un finger 
        {
            if(Input.GetTouch(0).phase==TouchPhase.Moved)
            {
                if(Input.GetTouch(0).phase!=TouchPhase.Began)
                {
                    if (Input.GetTouch(0).phase != TouchPhase.Ended)
                    {
                        if (Input.GetTouch(0).phase != TouchPhase.Stationary)
                        {
                            //apoi calculeaza ca daca deltaPosition > 0 atunci muta la dreapta,la fel si pe stanga, with certain speed and deltaTime
                            if (Input.GetTouch(0).position.y > limitedScreen)
                            {
                                Vector2 move = Input.GetTouch(0).deltaPosition;
                                // The camera moves against the finger so the picture follows it.
                                // For example, a 100 px drag × 0.45 × 0.016 s moves it 0.72 units.
                                transform.Translate(-move.x * speed * Time.deltaTime, -move.y * speed * Time.deltaTime, 0f);

                                Vector3 tempPos = transform.position;
                                // X and Y are each clamped to ±14 world units after the move.
                                tempPos.x = Mathf.Clamp(tempPos.x, minX, maxX);//seteaza ca sa ramana intre minX si maxX(X idiciaza axa X)
                                transform.position = tempPos;
                                Vector3 tempPos2 = transform.position;
                                tempPos2.y = Mathf.Clamp(tempPos2.y, minY, maxY);//seteaza ca sa ramana intre minY si maxY(Y idiciaza axa Y)
                                transform.position = tempPos2;
                            }
                        }
                    }
                }
            }
        }
        // Above max - 4.25 (7.75 for a max of 12), each axis steps up to 0.25 toward 0 every frame
        // and stops at 0.
        // Between 6.5 and 7.75 the camera neither pans nor recentres.
        if (cam.orthographicSize > cam.GetComponent<PinchZoom>().maxOrthographicSize-4.25f)//aici daca s-a dat zoom la maximum atunci camera se reseteaza
            //fiindca asta bajeste toata pana la mijloc 
        {
            if (transform.position.x < 0 && transform.position.x != 0)
            {
                transform.Translate(Mathf.Min(0.25f, -transform.position.x), 0f, 0f);
            }
            if (transform.position.x > 0 && transform.position.x != 0)
            {
                transform.Translate(-Mathf.Min(0.25f, transform.position.x), 0f, 0f);
            }
            if (transform.position.y < 0 && transform.position.y != 0)
            {
                transform.Translate(0f, Mathf.Min(0.25f, -transform.position.y), 0f);
            }
            if(transform.position.y>0&& transform.position.y != 0)
            {
                transform.Translate(0f, -Mathf.Min(0.25f, transform.position.y), 0f);
            }
        }
    }
}
