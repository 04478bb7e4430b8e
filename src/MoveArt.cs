/*
 * Lets one finger drag this Rigidbody2D while the main camera is zoomed in below size 10. Each
 * physics step it also pushes the object back toward a box: x between -4.94 and 4.78, y between
 * -4.85 and 6.35. A drag starts only while the object is strictly inside that box and the touch is
 * above the bottom quarter of the screen. Once the object leaves the box, dragging stops and the
 * push-back moves it 0.06 units per FixedUpdate on each axis it overshoots.
 */
using UnityEngine;

public class MoveArt : MonoBehaviour
{
    private GameObject cameraObject;
    private Camera cam;
    /// <summary>
    /// deltaY holds the finger's vertical offset from the object at touch start; t is not read
    /// here.
    /// </summary>
    private float deltaX, deltaY, t;
    private int limitedScreen;
    /// <summary>
    /// moveAllowed is true between a Began and an Ended that both pass the checks below.
    /// </summary>
    private bool moveAllowed;
    private Rigidbody2D rb;
    private Touch touch;
    // Start is called before the first frame update
    void Start()
    {

        cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
        cam = cameraObject.GetComponent<Camera>();
        rb = GetComponent<Rigidbody2D>();
    }


    void FixedUpdate()
    {
        limitedScreen = Mathf.FloorToInt(Screen.height / 4f);
        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
        }

        if (Input.touchCount == 1)
        {
            // Each nested condition must hold at once. If any fails, a Moved phase does nothing
            // and the object stays put.
            if (cam.orthographicSize < 10)
            {
                if (transform.position.x < 4.78f)
                {
                    if (transform.position.x > -4.94f)
                    {
                        if (transform.position.y < 6.35f)
                        {
                            if (transform.position.y > -4.85f)
                            {
                                if (limitedScreen < touch.position.y)
                                {


                                    Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
                                    switch (touch.phase)
                                    {
                                        case TouchPhase.Began:
                                            // Keeping the offset stops the object jumping to the
                                            // finger. Example: object y 0.5, touch y 2 gives
                                            // deltaY 1.5.
                                            deltaY = touchPosition.y - transform.position.y;
                                            moveAllowed = true;
                                            break;
                                        case TouchPhase.Moved:
                                            if (moveAllowed)
                                            {
                                                // With deltaY 1.5, moving the finger to world y 3
                                                // targets object y 1.5; MovePosition applies it in
                                                // the physics step.
                                                rb.MovePosition(new Vector2(touchPosition.x - deltaX, touchPosition.y - deltaY));
                                            }
                                            break;
                                        case TouchPhase.Ended:
                                            // Clearing the flag means a later Moved with no new
                                            // Began does not move the object.
                                            moveAllowed = false;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Example: at x 5.0, four steps give 4.94, 4.88, 4.82, 4.76; the first value inside the
        // limit stops the push. Translate works in the object's own space.
        if (transform.position.x > 4.78f)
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
