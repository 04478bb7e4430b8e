/*
 * Each artwork has one of these components. It restores the artwork's saved coloring and opens
 * that artwork for editing. Start caches the objects tagged GameManager and InitialCollider. For
 * an object not created by Instantiate, Start loads a saved "<name>colored.png" from persistent
 * storage into the sprite texture of the matching "<name>Image" UI object. ClickPicture is the tap
 * handler. It hides the gallery panels, turns on the camera controls with this artwork's zoom
 * limits, shows the four art sprite layers, and passes this artwork's names and square size to
 * SetPixel on the game manager. ClickPicture uses the objects cached in Start, so Start must run
 * first.
 */
using UnityEngine;
using  UnityEngine.UI;
using System.IO;

public class ArtSettings : MonoBehaviour
{
    /// <summary>
    /// These four names are passed unchanged to the matching SetPixel fields in ClickPicture.
    /// </summary>
    public string nameOfNumberedArt, nameOfBlackArt, nameOfColoredArt, nameOfBlackArt2;
    /// <summary>
    /// ClickPicture copies these into PinchZoom's limits and sets the camera size to maxCameraSize.
    /// </summary>
    public float maxCameraSize, minCameraSize;
    public int sizeOfSquareInPixels;
    /// <summary>
    /// World x and y where the InitialCollider object is placed when this artwork opens; z is
    /// forced to 0.
    /// </summary>
    public Vector2 coordonatesOfCollider;
    private BoxCollider2D boxCollider;
    private GameObject gameManager;
    private Touch touch;
    private GameObject initialCollider;
  
    void Start()
    {
        boxCollider = this.GetComponent<BoxCollider2D>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        initialCollider = GameObject.FindGameObjectWithTag("InitialCollider");
        // Unity adds "(Clone)" to instantiated copies, so only scene originals restore the saved
        // image.
        if (!this.gameObject.name.Contains("(Clone)"))
        {
            // A UI object named this object's name plus "Image" must exist and be active, or Find
            // returns null.
            Image image = GameObject.Find(this.gameObject.name + "Image").GetComponent<Image>();
            Texture2D texture = image.sprite.texture;
            // This is the same path NativeShareScript shares: persistentDataPath, "/", the object
            // name, then "colored.png".
            if (File.Exists(Application.persistentDataPath + "/" + this.gameObject.name + "colored.png"))
            {
                byte[] fileData = File.ReadAllBytes(Application.persistentDataPath + "/" + this.gameObject.name + "colored.png");
                // LoadImage overwrites the shared texture in place, so every sprite that uses this
                // texture shows the saved coloring.
                texture.LoadImage(fileData);
                texture.Apply();
            }
        }
       
       
    }

    

    public void ClickPicture()
    {
        myAdController._AdController.ShowAD();
        initialCollider.transform.position = new Vector3(coordonatesOfCollider.x, coordonatesOfCollider.y, 0);
        // FindGameObjectWithTag only finds active objects, so AllArts is hidden only while the
        // gallery panel is showing.
        if (GameObject.Find("MyWorks").GetComponent<MyWorks>().arts.activeSelf)
        {
            GameObject.FindGameObjectWithTag("AllArts").SetActive(false);

        }
        if (GameObject.Find("MyWorks").activeSelf)
        {
            GameObject.Find("MyWorks").SetActive(false);
        }
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PinchZoom>().enabled = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MoveCamera>().enabled = true;

        // The view starts fully zoomed out, at the same size as PinchZoom's upper bound.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().orthographicSize = maxCameraSize;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PinchZoom>().maxOrthographicSize = maxCameraSize;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PinchZoom>().minOrthographicSize = minCameraSize;
        GameObject.FindGameObjectWithTag("Back").GetComponent<SpriteRenderer>().color = Color.white;
        GameObject.FindWithTag("DownPannel").SetActive(false);
        // SetPixel is enabled here and its fields are filled below, all within this one call.
        gameManager.GetComponent<SetPixel>().enabled=true;

        GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.FindGameObjectWithTag("BlackArt2").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.FindGameObjectWithTag("ColoredArt").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.FindGameObjectWithTag("Art").GetComponent<SpriteRenderer>().enabled = true;
        // nameArt is the object name, which NativeShareScript later uses to build the shared file
        // path.
        gameManager.GetComponent<SetPixel>().nameArt = this.gameObject.name;
        gameManager.GetComponent<SetPixel>().nameOfArt= nameOfNumberedArt;
        gameManager.GetComponent<SetPixel>().nameOfBlackArt = nameOfBlackArt;
        gameManager.GetComponent<SetPixel>().nameOfBlackArt2 = nameOfBlackArt2;
        gameManager.GetComponent<SetPixel>().nameOfColoredArt = nameOfColoredArt;
        gameManager.GetComponent<SetPixel>().squareSizeInPixels = sizeOfSquareInPixels;
        GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>().enabled=true;
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        // Find returns only active objects, so PixelBanner must still be visible when this runs.
        GameObject.Find("PixelBanner").SetActive(false);
        
    }
}
