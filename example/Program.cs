// The host's part of the game, as the Unity player and the phone would do it: builds scene 0 as the
// scene file holds it, runs frames through the stand-in, turns typed commands into touches and
// clicks, and prints what the screen shows. No game logic lives here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each command is followed by this many idle frames, stopping early once the app has exited,
    /// so that whatever a touch or click starts in Update or in a coroutine has frames to run
    /// before the screen line is read.
    /// </summary>
    const int FramesAfterCommand = 3;
    /// <summary>
    /// This array sets the order in which the screen line lists panels, and a name appears only
    /// while GameObject.Find gives an active object with it.
    /// </summary>
    static readonly string[] Panels = { "PixelBanner", "DownPannel", "AllArts", "GalleryBanner", "MyWorksGrid", "Settings", "ColorButtons", "BackArrow", "FinishArt", "ShareWindow" };
    /// <summary>
    /// This maps each clickable object BuildScene makes to its handler, and Click looks handlers up
    /// here by object.
    /// </summary>
    static readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();

    public static void Main(string[] args)
    {
        // The first argument is the art folder and the second is the data folder, and both are
        // required.
        Start(args[0], args[1]);
        Console.WriteLine(Shown());
        string line;
        // Reading stops at the end of input or once the activity's exit has been called, whichever
        // comes first.
        while (!Host.Exited && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line));
        }
    }

    // Starts the game on a data folder (the phone's storage) and runs its first frame.
    public static void Start(string artFolder, string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        Host.Reset(Path.GetFullPath(artFolder), Path.GetFullPath(dataFolder), BuildScene);
        Host.Frame();
    }

    // Runs one command of the README and answers the screen line, or why it was refused.
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // These are the command's numeric arguments, and a word that does not parse counts as 0:
        // "tap 100 x" gives {100, 0}. tap needs two numbers, drag four, pinch one and wait one.
        float[] n = words.Skip(1).Select(w => float.TryParse(w, out float f) ? f : 0).ToArray();
        switch (words.FirstOrDefault())
        {
            case "click":
                // The rest of the line is joined back together, so object names that contain
                // spaces can be clicked.
                string refused = Click(string.Join(" ", words.Skip(1)));
                if (refused != null)
                {
                    return refused;
                }
                break;
            case "tap":
                // A tap is two frames at one point, Began and then Ended.
                Host.Frame(new[] { Finger(TouchPhase.Began, n[0], n[1]) });
                Host.Frame(new[] { Finger(TouchPhase.Ended, n[0], n[1]) });
                break;
            case "drag":
                Host.Frame(new[] { Finger(TouchPhase.Began, n[0], n[1]) });
                // A drag makes the whole move in a single Moved frame, whose delta is the full
                // offset: "drag 100 200 30 -10" gives Began at (100, 200), Moved at (130, 190)
                // with delta (30, -10), and Ended at (130, 190).
                Host.Frame(new[] { Finger(TouchPhase.Moved, n[0] + n[2], n[1] + n[3], n[2], n[3]) });
                Host.Frame(new[] { Finger(TouchPhase.Ended, n[0] + n[2], n[1] + n[3]) });
                break;
            case "pinch":
                // Two fingers sit on the screen's horizontal midline, each moved outward by n/2 in
                // one Moved frame, with no Began. For "pinch 40", half is 120, the fingers end 240
                // apart, their deltas are -20 and +20, and so they were 200 apart before. A
                // negative n moves them inward.
                float half = 100 + n[0] / 2, x = Screen.width / 2f, y = Screen.height / 2f;
                Host.Frame(new[] { Finger(TouchPhase.Moved, x - half, y, -n[0] / 2), Finger(TouchPhase.Moved, x + half, y, n[0] / 2) });
                break;
            case "back":
                // The back key is down for this one frame only.
                Host.Frame(escape: true);
                break;
            case "wait":
                // The loop runs while i < n, so a fractional count rounds up: "wait 2.5" runs 3
                // frames.
                for (int i = 0; i < n[0]; i++)
                {
                    Host.Frame();
                }
                break;
            default:
                return "unknown command: " + line;
        }
        for (int i = 0; i < FramesAfterCommand && !Host.Exited; i++)
        {
            Host.Frame();
        }
        return Host.Exited ? "the app has exited" : Shown();
    }

    static Touch Finger(TouchPhase phase, float x, float y, float dx = 0, float dy = 0) =>
        new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };

    // Presses a shown button, toggle or picture as the scene wires it, with the pointer on the
    // buttons' strip at the bottom of the screen.
    static string Click(string name)
    {
        // Find sees only active scene objects, so a button inside a hidden panel is refused here.
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            return "refused: " + name + " is not shown";
        }
        Button button = target.GetComponent<Button>();
        // Only a Button's interactable flag is checked, and toggles and pictures are never refused
        // for it.
        if (button != null && !button.interactable)
        {
            return "refused: " + name + " is not interactable";
        }
        Toggle toggle = target.GetComponent<Toggle>();
        if (toggle != null)
        {
            // The toggle flips before its handler runs, so the handler reads the new value.
            toggle.isOn = !toggle.isOn;
        }
        ArtSettings picture = target.GetComponent<ArtSettings>();
        // A handler wired in clicks takes precedence. Pictures under AllArts have no entry, so
        // they fall back to their ArtSettings.ClickPicture.
        Action handler = clicks.GetValueOrDefault(target) ?? (picture != null ? picture.ClickPicture : null);
        if (handler == null)
        {
            return "refused: " + name + " takes no click";
        }
        // The pointer is placed on the bottom strip before the handler runs, so any handler that
        // reads Input.mousePosition sees it there and not where the last finger was lifted.
        Host.MovePointer(new Vector2(Screen.width / 2f, Screen.height / 8f));
        // Host.Run prints and keeps what the handler throws, and the click still counts as done.
        Host.Run(handler);
        return null;
    }

    // The shown panels, the colour buttons (* selected, ! not interactable) and the camera.
    public static string Shown()
    {
        // Color0 to Color29 are scanned, and only the active ones are listed. Each channel is
        // scaled by 255 and rounded, so (1, 0.5, 0) prints as #FF8000. A width of exactly 35 marks
        // the selected button, while BuildScene makes every button 40 wide.
        IEnumerable<string> colours = Enumerable.Range(0, 30).Select(i => GameObject.Find("Color" + i)).Where(b => b != null).Select(b =>
        {
            Color c = b.GetComponent<Image>().color;
            return $"#{(int)Math.Round(c.r * 255):X2}{(int)Math.Round(c.g * 255):X2}{(int)Math.Round(c.b * 255):X2}"
                + (b.GetComponent<RectTransform>().sizeDelta.x == 35 ? "*" : "") + (b.GetComponent<Button>().interactable ? "" : "!");
        });
        Camera cam = Camera.main;
        // Invariant formatting keeps the decimal point the same on any system culture.
        return FormattableString.Invariant($"screen: {string.Join(" ", Panels.Where(p => GameObject.Find(p) != null))} | colours: {string.Join(" ", colours)} | camera {cam.orthographicSize:F2} at ({cam.transform.position.x:F2}, {cam.transform.position.y:F2})");
    }

    /// <summary>
    /// The parent may be null, which leaves the object at the scene root, and the active flag is
    /// applied after parenting.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.SetParent(parent?.transform);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// The object's name is the same as its tag.
    /// </summary>
    static GameObject Tagged(string tag, GameObject parent = null, bool active = true) => Make(tag, parent, tag, active);

    /// <summary>
    /// The type parameter lets toggles use this too, and the object becomes a key in clicks.
    /// </summary>
    static GameObject Clickable<T>(string name, GameObject parent, Action handler, string tag = "Untagged") where T : Behaviour, new()
    {
        GameObject gameObject = Make(name, parent, tag);
        gameObject.AddComponent<T>();
        clicks[gameObject] = handler;
        return gameObject;
    }

    static GameObject Clickable(string name, GameObject parent, Action handler) => Clickable<Button>(name, parent, handler);

    /// <summary>
    /// enabled is set only after AddComponent has already run Awake (if the object is active), so a
    /// component added as disabled gets no Start or Update until something enables it.
    /// </summary>
    static T With<T>(GameObject gameObject, bool enabled = true) where T : Behaviour, new()
    {
        T component = gameObject.AddComponent<T>();
        component.enabled = enabled;
        return component;
    }

    /// <summary>
    /// The square is taken out of the scene so it serves only as a template for Instantiate. Its
    /// collider is returned because SetPixel's coll fields hold colliders.
    /// </summary>
    static Collider2D SquarePrefab(float size)
    {
        GameObject square = new GameObject("ColliderSquare");
        BoxCollider2D box = square.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        square.AddComponent<ColliderSquare>();
        Host.Prefab(square);
        return box;
    }

    // Scene 0, as the README's scene section lists it.
    static void BuildScene()
    {
        // Host calls this again after every LoadLevel, so the handlers of the destroyed scene's
        // objects must go.
        clicks.Clear();
        GameObject mainCamera = Make("Main Camera", tag: "MainCamera");
        mainCamera.transform.position = new Vector3(0, 0, -10);
        Camera camera = With<Camera>(mainCamera);
        camera.orthographic = true;
        camera.orthographicSize = 15;
        // Both camera controls start disabled.
        With<PinchZoom>(mainCamera, false);
        With<MoveCamera>(mainCamera, false);

        GameObject canvas = Tagged("Canvas");
        With<Canvas>(canvas, false);
        GameObject colorButtons = Make("ColorButtons", canvas, active: false);
        string[] containers = { "FiveColors", "EightColors", "TwentyColors", "ThirtyColors" };
        // Panel i holds the i-th container, for example Panel20 holds TwentyColors, and every
        // panel starts inactive.
        GameObject[] panels = new[] { "Panel5", "Panel8", "Panel20", "Panel30" }.Select((name, i) =>
        {
            GameObject panel = Make(name, colorButtons, active: false);
            Tagged(containers[i], panel);
            return panel;
        }).ToArray();
        GameObject backArrow = Make("BackArrow", canvas, active: false);
        GameObject finishArt = Make("FinishArt", canvas, active: false);
        GameObject shareWindow = Make("ShareWindow", canvas, active: false);

        GameObject gameManager = Tagged("GameManager");
        // SetPixel starts disabled, and its fields are filled in below.
        SetPixel setPixel = With<SetPixel>(gameManager, false);
        setPixel.coll = SquarePrefab(0.36f);
        setPixel.coll22 = SquarePrefab(0.2f);
        setPixel.colorButtonsObjects = colorButtons;
        setPixel.finishArt = finishArt;
        setPixel.backArrow = backArrow;
        setPixel.pannelsWithColors = panels;
        setPixel.shareWindow = shareWindow;
        // Each button lives inside its own Slot object, and its lambda captures that button's own
        // index, so Color7 calls SetColorSquare(7).
        setPixel.colorButtons = Enumerable.Range(0, 30).Select(i =>
        {
            GameObject button = Clickable("Color" + i, Make("Slot" + i, colorButtons), () => setPixel.SetColorSquare(i));
            // The RectTransform replaces the button's Transform, and its 40-pixel width is what
            // Shown reads to mark selection.
            button.AddComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
            With<Image>(button);
            return button.GetComponent<Button>();
        }).ToArray();
        backArrow.AddComponent<Button>();
        // backArrow was created before setPixel existed, so it is wired here by hand instead of
        // through Clickable.
        clicks[backArrow] = setPixel.BackArrow;
        Clickable("Share", finishArt, setPixel.ShareWindow);
        Clickable("CloseFinish", finishArt, setPixel.ExitFinishArt);
        With<Image>(Tagged("ShareImage", shareWindow));
        Clickable("SaveImage", shareWindow, setPixel.SaveImage);
        Clickable("BackShare", shareWindow, setPixel.BackShareArrow);
        foreach (var (name, app) in new[] { ("Instagram", "instagram"), ("Facebook", "facebook"), ("ShareOther", "") })
        {
            GameObject shareButton = Make(name, shareWindow);
            NativeShareScript share = With<NativeShareScript>(shareButton);
            // Each share script gets its app name through this field.
            share.name = app;
            shareButton.AddComponent<Button>();
            clicks[shareButton] = share.ShareBtnPress;
        }

        Tagged("InitialCollider");
        With<SpriteRenderer>(Tagged("Back"));
        GameObject art = Tagged("Art");
        With<SpriteRenderer>(art, false);
        // Art keeps its physics body and MoveArt enabled while its sprite starts hidden.
        art.AddComponent<Rigidbody2D>();
        With<MoveArt>(art);
        foreach (string tag in new[] { "BlackArt", "BlackArt2", "ColoredArt" })
        {
            With<SpriteRenderer>(Tagged(tag), false);
        }
        With<AudioSource>(Tagged("Audio"));
        With<AudioSource>(Make("Music"));
        Make("PixelBanner");
        With<myAdController>(Make("myAdController"));

        GameObject myWorksObject = Make("MyWorks");
        MyWorks myWorks = With<MyWorks>(myWorksObject);
        GameObject downPannel = Tagged("DownPannel");
        Clickable("GalleryButton", downPannel, myWorks.ClikGallery);
        Clickable("MyWorksButton", downPannel, myWorks.ClikMyWorks);
        Clickable("MoreButton", downPannel, myWorks.ClikMoreButton);
        myWorks.arts = Tagged("AllArts", myWorksObject);
        // The number is each picture's square size in pixels.
        foreach (var (picture, squareSize) in new[] { ("Unicorn", 38), ("Flower", 22) })
        {
            GameObject gameObject = Make(picture, myWorks.arts);
            gameObject.AddComponent<RectTransform>();
            gameObject.AddComponent<BoxCollider2D>();
            ArtSettings settings = With<ArtSettings>(gameObject);
            settings.nameOfNumberedArt = picture + "Numbered";
            settings.nameOfBlackArt = picture + "Black";
            settings.nameOfColoredArt = picture + "Colored";
            settings.nameOfBlackArt2 = picture + "Black2";
            settings.maxCameraSize = 15;
            settings.minCameraSize = 3;
            settings.sizeOfSquareInPixels = squareSize;
            // The centre of the bottom-left square, with the art centred at 100 pixels a unit.
            Texture2D numbered = Resources.Load<Sprite>(settings.nameOfNumberedArt).texture;
            // For example, a numbered art 380 pixels wide with 38-pixel squares gives (38 - 380) /
            // 200 = -1.71. That is the left edge at -1.9 units plus half a square, 0.19.
            settings.coordonatesOfCollider = new Vector2((squareSize - numbered.width) / 200f, (squareSize - numbered.height) / 200f);
            // The gallery's preview of each picture shows its black art.
            With<Image>(Make(picture + "Image", myWorks.arts)).sprite = Resources.Load<Sprite>(settings.nameOfBlackArt);
        }
        myWorks.banner = Make("GalleryBanner", myWorksObject);
        // MyWorksGrid is the only object here whose tag, MyWorks, differs from its name.
        Make("MyWorksGrid", myWorksObject, "MyWorks");
        // Settings starts inactive, so its toggles cannot be clicked until it is shown.
        myWorks.settings = Make("Settings", myWorksObject, active: false);
        foreach (var (name, handler) in new (string, Action)[] { ("VibrationOnError", myWorks.VibrationOnError), ("VibrationOnColoring", myWorks.VibrationOnColoring), ("Sound", myWorks.Sound) })
        {
            // Each toggle is tagged with its own name.
            Clickable<Toggle>(name, myWorks.settings, handler, name);
        }
    }
}
