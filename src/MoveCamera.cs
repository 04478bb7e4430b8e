/*
 * Pans the main camera with a one-finger drag and recenters it when zoomed out. Both behaviours
 * read maxOrthographicSize from the PinchZoom on the same camera. Panning runs only when the
 * camera size is below that maximum minus 5.5. It needs a single moving touch above the bottom
 * quarter of the screen, and each move is clamped to -14..14 on x and y. Above the maximum minus
 * 4.25, each axis steps back toward the origin every frame. With a maximum of 15, a camera size
 * between 9.5 and 10.75 neither pans nor recenters.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    private Vector3 startMousePos;
    private Camera cam;
    private float limitedScreen;
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }


    // Update is called once per frame
    void Update()
    {

        float minX, maxX, minY, maxY;
        // Pan distance is pixel delta × 0.45 × deltaTime. A 100 px move in a 0.016 s frame pans
        // 0.72 units.
        float speedX = 0.45f;
        minX = -14;
        maxX = 14;
        minY = -14;
        maxY = 14;

        limitedScreen = Mathf.FloorToInt(Screen.height / 4f);
        // With maxOrthographicSize 15, panning needs a camera size below 9.5.
        if (cam.GetComponent<PinchZoom>().maxOrthographicSize-5.5f > cam.orthographicSize)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if (Input.GetTouch(0).phase != TouchPhase.Began)
                    {
                        if (Input.GetTouch(0).phase != TouchPhase.Ended)
                        {
                            if (Input.GetTouch(0).phase != TouchPhase.Stationary)
                            {
                                // Touches in the bottom quarter of the screen are left for other
                                // input and do not pan.
                                if (Input.GetTouch(0).position.y > limitedScreen)
                                {
                                    Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                                    // Deltas are negated, so the camera moves opposite the finger
                                    // and the picture appears to follow it.
                                    transform.Translate(-touchDeltaPosition.x * speedX * Time.deltaTime, -touchDeltaPosition.y * speedX * Time.deltaTime, 0);

                                    Vector3 temp = transform.position;
                                    // The clamp runs after the translate, so a fast drag stops at
                                    // the edge instead of overshooting it.
                                    temp.x = Mathf.Clamp(temp.x, minX, maxX);
                                    temp.y = Mathf.Clamp(temp.y, minY, maxY);
                                    transform.position = temp;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Above max − 4.25 (10.75 when max is 15) each axis steps 0.25 toward 0 every frame,
        // and the last step stops at 0.
        if (cam.orthographicSize> cam.GetComponent<PinchZoom>().maxOrthographicSize - 4.25f)
        {
            // The x and y axes recenter separately. The 0.25 step is per frame and is not scaled
            // by deltaTime, so recentering speed follows the frame rate.
            if (transform.position.x < 0)
            {
                if(transform.position.x != 0)
                {
                    transform.Translate(Mathf.Min(0.25f, -transform.position.x), 0, 0);
                }

            }
            if (transform.position.x > 0)
            {
                if (transform.position.x != 0)
                {
                    transform.Translate(-Mathf.Min(0.25f, transform.position.x), 0, 0);
                }
            }
            if (transform.position.y < 0)
            {
                if (transform.position.y != 0)
                {
                    transform.Translate(0, Mathf.Min(0.25f, -transform.position.y), 0);
                }
            }
            if (transform.position.y > 0)
            {
                if (transform.position.y != 0)
                {
                    transform.Translate(0, -Mathf.Min(0.25f, transform.position.y), 0);
                }
            }
        }
    }
}
