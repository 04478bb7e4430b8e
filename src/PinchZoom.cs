using UnityEngine;

/// <summary>
/// Two-finger orthographic zoom with spring-back past the limits. It also fades BlackArt with the
/// zoom level.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    private float initialSizeCam, diffSizeCam, t;
    private GameObject cameraObject;
    public float minOrthographicSize, maxOrthographicSize;
    private Camera cam;
    private bool help;
    private int limitedScreen;
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

    void Start()
    {
        cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
        cam = GetComponent<Camera>();
        // Computed once here, so later changes to the limits do not update it. With max 15 and min
        // 3 it is 7.54.
        initialSizeCam = maxOrthographicSize - minOrthographicSize - 4.46f;
        help = true;
    }


    void Update()
    {
        limitedScreen = Mathf.FloorToInt(Screen.height / 4f);

        if (cam.orthographicSize < minOrthographicSize)
        {
            // Below min and not pinching, the size eases back to min, with t growing 0.725 per
            // second.
            if (Input.touchCount != 2)
            {
                cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, minOrthographicSize, t);
                t += 0.725f * Time.deltaTime;
            }
        }
        if (cam.orthographicSize >= maxOrthographicSize)
        {
            // The target is 0.25 under max so the size ends within the range the pinch check
            // accepts.
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, maxOrthographicSize - 0.25f, t);
            t += 0.725f * Time.deltaTime;
        }
        // t is shared by both springs and only resets when the size equals a limit exactly.
        if (cam.orthographicSize == minOrthographicSize || cam.orthographicSize == maxOrthographicSize)
        {
            t = 0;
        }
        diffSizeCam = cam.orthographicSize - minOrthographicSize;
        if (diffSizeCam <= maxOrthographicSize - minOrthographicSize - 4.46f)
        {
            // Alpha runs from 0 at min to 1 at min + initialSizeCam. With max 15 and min 3, size
            // 6.77 gives 3.77 / 7.54 = 0.5. Between that point and max the alpha keeps its last
            // value.
            GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, diffSizeCam / initialSizeCam);
        }
        if (diffSizeCam >= maxOrthographicSize - minOrthographicSize )
        {
            GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().color = Color.white;


        }
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Only the first finger is tested against the bottom-quarter limit.
            if (touchZero.position.y > limitedScreen)
            {
                // Find the position in the previous frame of each touch.
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

                // ... change the orthographic size based on the change in distance between the touches.

                if (cam.orthographic && cam.orthographicSize >= minOrthographicSize - 0.25f && cam.orthographicSize <= maxOrthographicSize)
                {
                    cam.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                    // Make sure the orthographic size never drops below 0.1.
                    cam.orthographicSize = Mathf.Max(cam.orthographicSize, 0.1f);
                }
            }
        }
    }
}
