/*
 * Lets one finger drag this object through its Rigidbody2D while the camera is zoomed in, and
 * pushes it back whenever it leaves a fixed box. Each physics step reads the first touch and
 * starts or continues a drag only while the object is inside the box. It then applies the
 * pull-back steps.
 */
using UnityEngine;
public class MoveArt : MonoBehaviour
{
    private GameObject c;
    private Camera cam;
    private float deltaX;
    private float deltaY;
    private float t;
    private int limitScreen;
    private bool moveAllowed;
    private Rigidbody2D rb;
    private Touch touch;

    void Start()
    {

        c = GameObject.FindGameObjectWithTag("MainCamera"); //main cam object

        cam = c.GetComponent<Camera>();
        rb = GetComponent<Rigidbody2D>();


    }

    private void FixedUpdate()
    {

        // Integer division gives the bottom-quarter cutoff, for example 1920 / 4 = 480 pixels;
        // touches at or below it are ignored.
        limitScreen=Mathf.FloorToInt(Screen.height / 4);

        if (Input.touchCount > 0)

        {
            touch = Input.GetTouch(0);
        }

        if (Input.touchCount == 1 && cam.orthographicSize < 10f && transform.position.x < 4.78f && transform.position.x > -4.94f && transform.position.y < 6.35f && transform.position.y > -4.85f && limitScreen < touch.position.y)

        {
            //aici calculeaza deltaX=pozitia telefonu-pozitia lu art cand apasa
            //iar deltaY=pozitia y of mouse -pozitia y a artului
            Vector2 pos = Camera.main.ScreenToWorldPoint(touch.position);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    // The grab offset stops the object from jumping to the finger: a touch at x
                    // 2.0 over an object at 1.5 gives 0.5, so moving to 3.0 places it at 2.5.
                    deltaX = pos.x - transform.position.x;
                    deltaY = pos.y - transform.position.y;
                    moveAllowed = true;
                    break;
                case TouchPhase.Moved:
                    if (moveAllowed)
                    {
                        rb.MovePosition(new Vector2(pos.x - deltaX, pos.y - deltaY));
                    }
                    break;
                case TouchPhase.Ended:
                    moveAllowed = false;
                    break;

            }
        }

        // Once the object is outside the box the drag condition fails, so these 0.06 steps per
        // fixed update bring it back before dragging can resume.
        if (transform.position.x > 4.78f)// den cauza ca margines a scrolarii lu art
        {
            transform.Translate(-0.06f, 0f, 0f);
        }
        if (transform.position.x < -4.94f)
        {
            transform.Translate(0.06f, 0f, 0f);
        }
        if (transform.position.y > 6.35f)
        {
            transform.Translate(0f, -0.06f, 0f);
        }
        if (transform.position.y < -4.85f)
        {
            transform.Translate(0f, 0.06f, 0f);
        }
    }

}
