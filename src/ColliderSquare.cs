/*
 * One component sits on each numbered square. Its index selects the square's entry in
 * SetPixel.listColorSquares. Each frame it checks the input: a single touch that ends above the
 * bottom quarter of the screen, or the help flag, counts as a tap. When the pointer's world
 * position lies inside this collider, the square's expected color is compared with
 * SetPixel.colorSquare. notMatchColor is set from that comparison, and then ColorSquare is called.
 * On a match, the collider is disabled and numberOfColliders is decremented, so each square is
 * counted once.
 */
using UnityEngine;

public class ColliderSquare : MonoBehaviour
{
    public int index;
    private GameObject cameraObject, gameManager;
    private Camera cam;
    private Touch touch;
    private bool help,vibrate;
    private int limitedScreen;
    void Start()
    {
        if (cameraObject == null)
        {
            cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
        }
        if (gameManager == null)
        {
            gameManager = GameObject.FindGameObjectWithTag("GameManager");
        }
        cam = cameraObject.GetComponent<Camera>();
        help = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Screen y runs from the bottom. For a height of 1920 this is 480, so taps at y 480 or
        // lower are ignored.
        limitedScreen = Mathf.FloorToInt(Screen.height / 4f);
        if (Input.touchCount > 0)
        {
            // When no finger is down, touch keeps its last value; the check below also requires
            // exactly one touch.
            touch = Input.GetTouch(0);
        }
        // && binds tighter than ||, so help alone skips every touch condition; Start sets it to
        // false.
        if (Input.touchCount == 1 && touch.phase != TouchPhase.Moved && touch.phase == TouchPhase.Ended && limitedScreen < touch.position.y || help)
        {
            if (gameObject.GetComponent<BoxCollider2D>().OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition)))
            {

                if (gameManager.GetComponent<SetPixel>().listColorSquares[index] == gameManager.GetComponent<SetPixel>().colorSquare)
                {
                    // notMatchColor is assigned before ColorSquare runs, so it holds this tap's
                    // result during that call.
                    gameManager.GetComponent<SetPixel>().notMatchColor = false;
                    gameManager.GetComponent<SetPixel>().ColorSquare(index, gameManager.GetComponent<SetPixel>().colorSquare);
                    // With the collider disabled, OverlapPoint no longer hits, so later taps
                    // cannot decrement the counter again.
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    gameManager.GetComponent<SetPixel>().numberOfColliders--;
                    if (Screen.height / 4f < touch.position.y)
                    {
                        // PlayerPrefs.GetInt returns 0 for a missing key, so vibration happens
                        // only after the setting is stored as 1.
                        if (PlayerPrefs.GetInt("VibrationOnColoring") == 1)
                        {
                            Handheld.Vibrate();

                        }
                    }
                    
                }
                else
                {
                    gameManager.GetComponent<SetPixel>().notMatchColor = true;
                    gameManager.GetComponent<SetPixel>().ColorSquare(index, gameManager.GetComponent<SetPixel>().colorSquare);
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
