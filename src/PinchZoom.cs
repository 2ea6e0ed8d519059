using UnityEngine;

/// <summary>
/// Handles two-finger zoom on the orthographic camera, springs the size back into range, and fades
/// BlackArt in by zoom level.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;
    public float minOrthographicSize;
    public float maxOrthographicSize;
    private GameObject c;
    Camera cam;
    float initialSizeCam;
    float diffSizeCam;
    float t;
    private bool help;
    void Start()
    {
        c = GameObject.FindGameObjectWithTag("MainCamera"); //main cam object
        cam = GetComponent<Camera>();
        // This is computed once in Start, so later changes to min/max don't update it.
        initialSizeCam = maxOrthographicSize - minOrthographicSize-4.46f;
        help = true;
    }

    int limited;
    void Update()
    {
       limited = Mathf.FloorToInt(Screen.height / 4);

        // Outside a pinch, a size below min eases back. t grows 0.725 per second, so each frame
        // pulls harder.
        if (cam.orthographicSize < minOrthographicSize && Input.touchCount != 2)
        {
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, minOrthographicSize, t);
            t += 0.725f * Time.deltaTime;
        }
        if (cam.orthographicSize >= maxOrthographicSize)
        {
            // Above max, the size eases to max - 0.25 so it ends inside the pinch range.
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, (maxOrthographicSize-0.25f), t);
            t += 0.725f * Time.deltaTime;
        }
        if (cam.orthographicSize >= minOrthographicSize && cam.orthographicSize <= maxOrthographicSize)
        {
            t = 0;
        }
        diffSizeCam = cam.orthographicSize - minOrthographicSize;

        // BlackArt alpha is diff/initialSizeCam. With min 2 and max 12, initialSizeCam is 5.54, so
        // size 4.77 gives alpha 0.5. Alpha is left as is between diff 5.54 and 10.
        if (diffSizeCam <= (maxOrthographicSize - minOrthographicSize-4.46f))//aici se seteaza alpha ca sa se vada
        {
            GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (diffSizeCam / initialSizeCam));
            
        }
        if(diffSizeCam >= (maxOrthographicSize-minOrthographicSize))
        {
            GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

        }
        if (Input.touchCount == 2)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);
            // Only the first finger is checked against the bottom quarter.
            if(touch0.position.y>limited)//fiindca pe banner e mai mica decat 250 de pixels
            {
                Vector2 touch0PrevPos = touch0.position - touch0.deltaPosition;//eta prevPos
                                                                               // the distance in pixels between the touches in the previous frame.
                Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;//eta prevPos pt al doilea finger
                float prevTouchDeltaMag = (touch0PrevPos - touch1PrevPos).magnitude;//distanta pe care le-am atins
                float touchDeltaMag = (touch0.position - touch1.position).magnitude;//distanta pe care le tocmai le-am atins sau ii tap
                // Fingers closing give a positive value, which zooms out. For example, 300 px down
                // to 280 px adds 10 to size at speed 0.5.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;//calculu ca sa vedem diferenta in zoom sau out
                // Pinching only works within min - 0.25..max. Past max it waits until the spring
                // brings the size back.
                if (cam.orthographic && (cam.orthographicSize >= minOrthographicSize - 0.25f && cam.orthographicSize <= maxOrthographicSize))
                {
                    // Otherwise change the orthographic size based on the change in distance between the touches.
                    cam.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

                    // Make sure the orthographic size never drops below zero.
                    cam.orthographicSize = Mathf.Max(cam.orthographicSize, 0.1f);//returneaza cea mai mare valoare
                }
            }
        }
    }
}
