/*
 * Keeps one scene-persistent object that forwards ad and exit requests to the current Android
 * activity by calling its Java methods ShowAD and exit; the Escape key triggers exit.
 */
using UnityEngine;

public class myAdController : MonoBehaviour
{
    public static myAdController _AdController;

    private void Awake()
    {
        // Any later copy destroys itself at once, so the first instance stays the only one in
        // _AdController.
        if (_AdController)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            _AdController = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exit();
        }
    }

    public void ShowAD()
    {
        print("ShowAD");
        // Fetches UnityPlayer.currentActivity on each call; the using blocks release both Java
        // references afterwards.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("ShowAD");
            }
        }
    }

    public void exit()
    {
        print("exit");
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("exit");
            }
        }
    }
}
