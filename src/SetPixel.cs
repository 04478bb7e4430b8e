/*
 * Runs one paint-by-number screen: it loads the numbered, black, colored and second black sprites
 * from Resources, builds the palette from the colored texture, and scans the numbered texture in
 * square-sized steps. That scan fills the parallel lists of square origins and target colors and
 * spawns one ColliderSquare per square still to paint. Progress saved as PNGs in
 * persistentDataPath is loaded over the numbered and black textures before the scan, so Start must
 * finish before ColorSquare can index the lists. ColorSquare either paints a square or, while
 * notMatchColor is true, only tints the overlay texture, which is how HighlightCells marks the
 * squares of the chosen color. Update reacts to numberOfColliders, adding the art to the
 * PlayerPrefs list of works once it drops below the square count and showing the finish panel at
 * zero.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Linq;
using System.Resources;
using UnityEngine.UI;
using System;

public class SetPixel : MonoBehaviour
{
       
    public string nameArt;
    public string nameOfArt;
    public string nameOfBlackArt;
    public string nameOfBlackArt2;
    public string nameOfColoredArt;
    public Collider2D coll;
    public Collider2D coll22;
    public GameObject colorButtonsObjects;
    public GameObject finishArt;
    public GameObject backArrow;
    public Button[] colorButtons;
    public GameObject[] pannelsWithColors;
    public GameObject shareWindow;
    [HideInInspector]
    public int indexOfFoundedSquare;
    private Touch touch;

    private Camera cam;
    private Vector3 screenToWorld;
    private Vector3 texPosToWorld;
    private GameObject startPosCollider;
    private float positionColliderX;
    private float positionColliderY;

    private int screenHeight;
    private int screenWidth;

    /// <summary>
    /// Alpha used by ColorSquare in overlay mode; HighlightCells sets it to 0 to clear a highlight
    /// and 0.3 to draw one.
    /// </summary>
    private float alphaChannel = 0.25f;
    [HideInInspector]
    public Color colorSquare;
    [HideInInspector]
    public List<Color> colorList;
    
    // this is a number of texture pixel that make square
    [HideInInspector]
    public int squareSizeInPixels;
    /// <summary>
    /// Pixel origin of each opaque square in scan order, bottom row first, left to right; a
    /// square's index here is the index given to its collider and used by ColorSquare.
    /// </summary>
    [HideInInspector]
    public List<Vector2> listPositionSquares;
    private int indexOfSquare = 0;
    private int skipPixels;
    private int goUpOneRowOfSquares;
    private int y = 0;
    private int skipPixels2;
    [HideInInspector]
    public int diffPosX;
    [HideInInspector]
    public int diffPosY;
    private bool colorNumberedArt = false;
    private Texture2D tex;
    private Texture2D texBlackArt;
    private Texture2D texColoredArt;
    private Texture2D texBlackArt2;
    private float xCol;
    private float yCol;
    /// <summary>
    /// Mode switch for ColorSquare: false paints the square, true only tints texBlackArt2.
    /// </summary>
    [HideInInspector]
    public bool notMatchColor = false;

    private int lastIndexOfColor;
    private Color lastColor;
    private bool changeHighlight = false;

    private int numberOfMyWorks;
    private bool savedInMyWorks = false;
    [HideInInspector]
    public bool paintWindow = false;
    private bool checkFinishArt = false;
    /// <summary>
    /// Set after the first save to the works list, so that save runs once per scene.
    /// </summary>
    [HideInInspector]
    public bool artWasChanged = false;
    /// <summary>
    /// Target color of each square, read from the colored texture at the same origin as the
    /// matching listPositionSquares entry.
    /// </summary>
    [HideInInspector]
    public List<Color> listColorSquares;
    [HideInInspector]
    public bool artIsChanged = false;
    /// <summary>
    /// Incremented once per spawned collider in Start; a value of zero in Update means every square
    /// is done.
    /// </summary>
    [HideInInspector]
    public int numberOfColliders = 0;

    // Start is called before the first frame update
    void Start()
    {
        SpriteRenderer sprRender = GameObject.FindGameObjectWithTag("Art").GetComponent<SpriteRenderer>();
        SpriteRenderer sprRenderBlackArt = GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>();
        SpriteRenderer sprRenderColoredArt = GameObject.FindGameObjectWithTag("ColoredArt").GetComponent<SpriteRenderer>();
        SpriteRenderer sprRenderBlackArt2 = GameObject.FindGameObjectWithTag("BlackArt2").GetComponent<SpriteRenderer>();
        sprRender.sprite = Resources.Load<Sprite>(nameOfArt);
        sprRenderBlackArt.sprite = Resources.Load<Sprite>(nameOfBlackArt);
        sprRenderColoredArt.sprite = Resources.Load<Sprite>(nameOfColoredArt);
        sprRenderBlackArt2.sprite = Resources.Load<Sprite>(nameOfBlackArt2);

        tex = sprRender.sprite.texture; //numbered art
        texBlackArt = sprRenderBlackArt.sprite.texture;
        texColoredArt = sprRenderColoredArt.sprite.texture;
        texBlackArt2 = sprRenderBlackArt2.sprite.texture;

        colorSquare = Color.yellow;
        colorButtonsObjects.SetActive(true);
        backArrow.SetActive(true);
        cam = Camera.main;
        startPosCollider = GameObject.FindGameObjectWithTag("InitialCollider");
        xCol = -4.892f * tex.width / 836;
        yCol = 1.339f * tex.height / 836;
        positionColliderX = startPosCollider.transform.position.x;
        positionColliderY = startPosCollider.transform.position.y;
        Debug.Log(cam.WorldToScreenPoint(new Vector3(positionColliderX, positionColliderY, 0)));
        

        // This is integer division, so odd differences are truncated. For example, Screen.width
        // 1080 and tex.width 836 give 122.
        diffPosX = Mathf.FloorToInt((Screen.width - tex.width) / 2); // this is a difference between pixels of screen coordonates and pixels of texture coordonates
        diffPosY = Mathf.FloorToInt((Screen.height - tex.height) / 2);


        colorList = FindColorList(texColoredArt);
        // The colored art needs at least one opaque pixel, since the palette's first entry becomes
        // the default brush color.
        colorSquare = colorList[0];
        // Button 0 starts at the selected size of 35, matching lastIndexOfColor's initial value of
        // 0 used by SetColorSquare.
        colorButtons[0].GetComponent<RectTransform>().sizeDelta = new Vector2(35, 35);
        changeHighlight = false;
        artIsChanged = false;
        colorNumberedArt = false;
        SetButtonsColor();
        // Strips a clone suffix so save files use the base name, e.g. "Tree(Clone)" becomes
        // "Tree".
        if (nameArt.Contains("(Clone)"))
        {
            nameArt = nameArt.Split('(')[0];
        }
        // Only the colored file's existence is checked, but both files are read, so they are
        // expected to be written together as UploadPNG does.
        if (File.Exists(Application.persistentDataPath + "/" + nameArt + "colored.png"))
        { 
            byte[] coloredArt = File.ReadAllBytes(Application.persistentDataPath + "/" + nameArt + "colored.png");
            byte[] numberedArt = File.ReadAllBytes(Application.persistentDataPath + "/" + nameArt + "numbered.png");
            texBlackArt.LoadImage(coloredArt);
            tex.LoadImage(numberedArt);
            texBlackArt.Apply();
            tex.Apply();
        }

        indexOfSquare = 0;
        skipPixels = 0;
        y = 0;
        numberOfColliders = 0;
        // Walks the numbered texture one row of squares at a time while collider positions advance
        // in world units alongside it.
        while (y < tex.height)
        {

            for (int x = 0; x < tex.width; x++)
            {
                // A square is recorded at the first pixel of each square-wide column when that
                // pixel is opaque; transparent cells get no entry.
                if (tex.GetPixel(x, y).a > 0f && skipPixels <= 0)
                {

                    listPositionSquares.Add(new Vector2(x, y)); //is not diff because we analyze initial art where art pos is in the middle
                    listColorSquares.Add(texColoredArt.GetPixel(x, y));
                    // A square whose texBlackArt pixel differs from texBlackArt2 gets an index but
                    // no collider, so numberOfColliders can start below listPositionSquares.Count.
                    if(texBlackArt.GetPixel(x, y) == texBlackArt2.GetPixel(x,y) || nameArt == "Unicorn")
                    {
                        if (squareSizeInPixels == 38)
                        {
                            Collider2D squareCollider = Instantiate(coll, new Vector3(positionColliderX, positionColliderY, 0), Quaternion.identity);
                            squareCollider.GetComponent<ColliderSquare>().index = indexOfSquare;
                        }
                        else
                        {
                            Collider2D squareCollider = Instantiate(coll22, new Vector3(positionColliderX, positionColliderY, 0), Quaternion.identity);
                            squareCollider.GetComponent<ColliderSquare>().index = indexOfSquare;
                        }
                        numberOfColliders++;
                    }
                
                        // Incremented for every recorded square, collider or not, so collider
                        // indices stay equal to list positions.
                        indexOfSquare++;
                }

                // With squareSizeInPixels 38, x = 0 sets skipPixels to 38 and the decrement leaves
                // 37; it reaches 0 at x = 37, so the next square starts at x = 38. The collider X
                // moves on each such column even when the pixel is transparent, keeping colliders
                // aligned to the grid.
                if (skipPixels <= 0)
                {
                    if (squareSizeInPixels == 38)
                    { 
                        positionColliderX = positionColliderX + 0.3795f; 
                    }
                    else
                    {
                        positionColliderX = positionColliderX + 0.22f;
                    }
                    skipPixels = squareSizeInPixels;
                }
                skipPixels--;


            }
            
            // Jumps to the next row of squares; the X position and the skip counter reset so each
            // row starts at the left edge.
            y = y + squareSizeInPixels;
            if (squareSizeInPixels == 38)
            {
                positionColliderY = positionColliderY + 0.38f;
            }
            else
            {
                positionColliderY = positionColliderY + 0.22f;
            }
            positionColliderX = startPosCollider.transform.position.x;

            skipPixels = 0;
        }
        // The overlay is cleared only after the scan, because the collider test above compares
        // against its original pixels.
        for (int y = 0; y < texBlackArt2.height; y++)
        {
            for (int x = 0; x < texBlackArt2.width; x++)
            {
                texBlackArt2.SetPixel(x, y, Color.clear);
            }
        }
        texBlackArt2.Apply(); 
    }

    // Update is called once per frame
    void Update()
    {
        screenHeight = Screen.height;
        screenWidth = Screen.width;
        // Highlighting is deferred from SetColorSquare to the next frame and runs once per change.
        if (changeHighlight)
        {
            HighlightCells();
            changeHighlight = false;
        }
        
        if(Input.touchCount > 0)
        { 
            touch = Input.GetTouch(0);
        }
        // The art enters the works list once a square has been painted, or at once when a loaded
        // save already left some squares without colliders.
        if (numberOfColliders <  listPositionSquares.Count && artWasChanged == false)
        {
            SaveArtInMyWorks(nameArt);
            artWasChanged = true;
        }
        // checkFinishArt makes this run once; only the buttons used by the palette are disabled.
        if (numberOfColliders <= 0 && checkFinishArt == false)
        {
            finishArt.SetActive(true);
            for (int i = 0; i < colorList.Count; i++)
            {
                colorButtons[i].interactable = false;
            }
            checkFinishArt = true;
        }
        
    }
    /// <summary>
    /// Fills a squareSizeInPixels by squareSizeInPixels block at the square's origin; the block
    /// must lie inside each texture. Each call applies all three textures.
    /// </summary>
    public void ColorSquare(int indexOfSquare, Color color)
    {
        Color[] colorSquare = Enumerable.Repeat(color, squareSizeInPixels * squareSizeInPixels).ToArray();
        Color[] clearColor = Enumerable.Repeat(new Color(1,1,1,0), squareSizeInPixels * squareSizeInPixels).ToArray();
        // Painting writes the color to the numbered and black textures and clears the same block
        // in the overlay.
        if (notMatchColor == false)
        {
            tex.SetPixels(Mathf.FloorToInt(listPositionSquares[indexOfSquare].x), Mathf.FloorToInt(listPositionSquares[indexOfSquare].y), squareSizeInPixels, squareSizeInPixels, colorSquare);
            texBlackArt.SetPixels(Mathf.FloorToInt(listPositionSquares[indexOfSquare].x), Mathf.FloorToInt(listPositionSquares[indexOfSquare].y), squareSizeInPixels, squareSizeInPixels, colorSquare);
            texBlackArt2.SetPixels(Mathf.FloorToInt(listPositionSquares[indexOfSquare].x), Mathf.FloorToInt(listPositionSquares[indexOfSquare].y), squareSizeInPixels, squareSizeInPixels, clearColor);
        }
        else
        {
            // Overlay mode keeps the color's RGB with alphaChannel as alpha and touches only
            // texBlackArt2.
            colorSquare = Enumerable.Repeat(new Color(color.r,color.g,color.b,alphaChannel), squareSizeInPixels * squareSizeInPixels).ToArray();
            texBlackArt2.SetPixels(Mathf.FloorToInt(listPositionSquares[indexOfSquare].x), Mathf.FloorToInt(listPositionSquares[indexOfSquare].y), squareSizeInPixels, squareSizeInPixels, colorSquare);
        }
        tex.Apply();
        texBlackArt.Apply();
        texBlackArt2.Apply();
    }
    /// <summary>
    /// Converts a screen point to texture pixels by subtracting the centering offsets, then returns
    /// the last square in scan order whose origin is strictly left of and below that pixel, or -1.
    /// </summary>
    private int FindTheClosetCoordonates(Vector2 touchPosition,int diffPosX, int diffPosY)
    {
        Vector2 posOfPixel;
        int indexOfList = -1;
        posOfPixel.x = touchPosition.x - diffPosX;
        posOfPixel.y = touchPosition.y - diffPosY;
        // Points outside the texture return -1 without searching; e.g. with diffPosX 122, a touch
        // at x 100 gives pixel x -22.
        if (posOfPixel.x >= 0 && posOfPixel.y >= 0 && posOfPixel.x < tex.width && posOfPixel.y < tex.height)
        {
            for (int i = 0; i < listPositionSquares.Count; i++)
            {
                if (listPositionSquares[i].x < posOfPixel.x)
                {
                    if (listPositionSquares[i].y < posOfPixel.y)
                    {
                        indexOfList = i;
                    }
                }
            }
        }
        if (indexOfList != -1)
        {
            return indexOfList;
        }
        return -1;
    }

    /// <summary>
    /// Builds the palette: the first opaque pixel in row-major order, then one sample per square,
    /// added only if no entry equals it.
    /// </summary>
    List<Color> FindColorList(Texture2D tex)
    {
        List<Color> colorList = new List<Color>();
        bool colorIsInList = false;
        int counter = 0;
        bool firstColor = false;
        //determine first color
        for (int j = 0; j < tex.height; j++)
        {
            for (int i = 0; i < tex.width; i++)
            {
                if (tex.GetPixel(i,j).a != 0)
                {
                    colorList.Add(tex.GetPixel(i, j));
                    firstColor = true;
                    break;
                }
            }
            if (firstColor == true)
            {
                break;
            }
        }

        // Starting the counter at one square width skips the first square of row 0, whose color
        // the first loop already added.
        counter = squareSizeInPixels;
        for (int j = 0; j < tex.height; j++)
        {
            for (int i = 0; i < tex.width; i++)
            {
                
                if (tex.GetPixel(i, j).a != 0 && counter <= 0)
                {

                    // After this loop colorIsInList is true only if the pixel differed from every
                    // entry, which is when it gets added.
                    for (int b = 0; b < colorList.Count; b++)
                    {
                        if (tex.GetPixel(i,j) != colorList[b])
                        {
                            colorIsInList = true;
                        }
                        else
                        {
                            colorIsInList = false;
                            break;
                        }


                    }

                    if (colorIsInList == true)
                    {
                        colorList.Add(tex.GetPixel(i, j));
                    }
                    counter = squareSizeInPixels;
                }
                // The counter drops only on opaque pixels, so a sample is taken every
                // squareSizeInPixels opaque pixels and transparent gaps do not shift it.
                if (tex.GetPixel(i,j).a != 0)
                {
                    counter--;
                }
            }
            // j advances by squareSizeInPixels - 1 here and by one more in the loop header.
            j = j + squareSizeInPixels - 1;
            // Resetting to 0 makes each later row sample its first opaque pixel immediately.
            counter = 0;
            colorIsInList = false;


        }

        return colorList;


    }
    /// <summary>
    /// Shows panels by palette size: up to 5 uses panel 0, 6 to 10 panel 1, 11 or more panel 2, and
    /// 21 or more panel 3 as well. colorButtons needs at least as many entries as the palette.
    /// </summary>
    private void SetButtonsColor()
    {
        if(colorList.Count <= 5)
        {
            pannelsWithColors[0].SetActive(true);
        }
        
        if(colorList.Count >= 6 && colorList.Count <= 10)
        {
            pannelsWithColors[1].SetActive(true);
        }
        if (colorList.Count >= 11)
        {
            pannelsWithColors[2].SetActive(true);
        }
        if(colorList.Count >= 21)
        {
            pannelsWithColors[3].SetActive(true);
        }
        for (int i = 0; i < colorList.Count; i++)
        {
            colorButtons[i].GetComponent<Image>().color = colorList[i];
            if (colorList.Count <= 5)
            {
                colorButtons[i].transform.parent.SetParent(GameObject.FindGameObjectWithTag("FiveColors").transform);
            }
            if(colorList.Count >= 6 && colorList.Count <= 10)
            {
                colorButtons[i].transform.parent.SetParent(GameObject.FindGameObjectWithTag("EightColors").transform);
            }
            if(colorList.Count >= 11 && colorList.Count <= 20)
            {
                colorButtons[i].transform.parent.SetParent(GameObject.FindGameObjectWithTag("TwentyColors").transform);
            }
            if (colorList.Count >= 21)
            {
                colorButtons[i].transform.parent.SetParent(GameObject.FindGameObjectWithTag("ThirtyColors").transform);
            }
        }
        // Buttons past the palette size are hidden.
        for (int i = colorList.Count; i < colorButtons.Length; i++)
        {
            colorButtons[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Selects a palette color: the new button shrinks to 35, the previous one returns to 40, and a
    /// highlight refresh is queued for Update.
    /// </summary>
    public void SetColorSquare(int indexOfColor)
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        colorSquare = colorList[indexOfColor];
        colorButtons[lastIndexOfColor].GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
        colorButtons[indexOfColor].GetComponent<RectTransform>().sizeDelta = new Vector2(35, 35);
        lastIndexOfColor = indexOfColor;
        changeHighlight = true;
    }
    /// <summary>
    /// Progress is written to disk before scene 0 loads, so Start can restore it next time.
    /// </summary>
    public void BackArrow()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        UploadPNG();
        Application.LoadLevel(0);

    }
    /// <summary>
    /// Runs ColorSquare in overlay mode twice: first clearing highlights for the previous color
    /// with alpha 0, then tinting unfinished squares of the new color with alpha 0.3.
    /// </summary>
    private void HighlightCells()
    {
        //reset to default alpha
        notMatchColor = true;
        for (int i = 0; i < listColorSquares.Count; i++)
        {
            if (listColorSquares[i] == lastColor)
            {
                alphaChannel = 0;
                ColorSquare(i, Color.black);
            }
        }
        for (int i = 0; i < listColorSquares.Count; i++)
        {
            if (listColorSquares[i] == colorSquare)
            {
                // A square counts as finished when the numbered texture's pixel at its origin
                // already equals the brush color, which painting sets.
                if (tex.GetPixel(Mathf.FloorToInt(listPositionSquares[i].x), Mathf.FloorToInt(listPositionSquares[i].y)) != colorSquare)
                {
                     alphaChannel = 0.3f;
                     ColorSquare(i, Color.black);
                }
            }
            
        }
        // Remembered so the next call can clear these highlights; alphaChannel stays at its last
        // value.
        lastColor = colorSquare;
        notMatchColor = false;

    }
    /// <summary>
    /// Writes the numbered and black textures to the same two files Start reads back.
    /// </summary>
    public void UploadPNG()
    {
        byte[] bytes = tex.EncodeToPNG();
        byte[] bytesColoredArt = texBlackArt.EncodeToPNG();
        File.WriteAllBytes(Application.persistentDataPath + "/" + nameArt + "numbered" + ".png", bytes);
        File.WriteAllBytes(Application.persistentDataPath + "/" + nameArt + "colored" + ".png", bytesColoredArt);

    }
    public void ShareWindow()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        shareWindow.SetActive(true);
        finishArt.SetActive(false);
        Image image = GameObject.FindGameObjectWithTag("ShareImage").GetComponent<Image>();
        // The share image is the Resources sprite named by nameOfBlackArt, loaded fresh, while the
        // painted textures are saved to disk.
        image.sprite = Resources.Load<Sprite>(nameOfBlackArt);
        UploadPNG();


    }

    public void SaveImage()
    {
        GallerySaver.SavePictureToGallery(texBlackArt.EncodeToPNG(),nameArt);
    }

    public void BackShareArrow()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        shareWindow.SetActive(false);
    }
    public void ExitFinishArt()
    {
        finishArt.SetActive(false);
    }

    /// <summary>
    /// Walks blackTex with the same square stepping as Start, so counterColorList matches
    /// listPositionSquares indices, and paints each square whose pixel differs from texBlackArt2 in
    /// that pixel's color.
    /// </summary>
    private void ColorNumberedImage(Texture2D blackTex, int numberOfSquarePixels)
    {
        int counter = 0;
        int counterColorList = 0;
        colorNumberedArt = true;
        for (int j = 0; j < blackTex.height;)
        {
            for (int i = 0; i < blackTex.width; i++)
            {

                if (blackTex.GetPixel(i, j).a > 0 && counter <= 0)
                {
                    if(blackTex.GetPixel(i, j) != texBlackArt2.GetPixel(i, j))
                    {
                        ColorSquare(counterColorList, blackTex.GetPixel(i, j));
                    }
                    // Counted for every opaque square, painted or not, to keep the index aligned.
                    counterColorList++;
                    counter = numberOfSquarePixels;
                }
                if (blackTex.GetPixel(i, j).a != 0)
                {
                    counter--;
                }


            }
            // Rows advance by squareSizeInPixels while the column counter uses
            // numberOfSquarePixels.
            j = j + squareSizeInPixels;
            counter = 0;
        }
        tex.Apply();
        colorNumberedArt = false;
    }
    /// <summary>
    /// Adds the art name to a PlayerPrefs list stored as "MyWork1" to "MyWorkN", with N under
    /// "NumberOfMyWorks"; a name already listed is not added again.
    /// </summary>
    private void SaveArtInMyWorks(string initialWork)
    {
        string savedWork = string.Empty;
        bool workIsListed = false;
        // A missing count reads as 0, so the loop is skipped and the first work is stored as
        // "MyWork1".
        numberOfMyWorks = PlayerPrefs.GetInt("NumberOfMyWorks");
        for (int i = 1; i <= numberOfMyWorks; i++)
        {
            savedWork = PlayerPrefs.GetString("MyWork" + i);

            if ( savedWork == initialWork)
            {
                workIsListed = true;
                break;
            }
        }
        if (workIsListed == false)
        {
            numberOfMyWorks++;

            PlayerPrefs.SetString("MyWork" + numberOfMyWorks, initialWork);
            PlayerPrefs.SetInt("NumberOfMyWorks", numberOfMyWorks);
        }
        PlayerPrefs.Save();
    }
}
