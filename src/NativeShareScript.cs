using UnityEngine;
using System.Collections;


public class NativeShareScript : MonoBehaviour
{
    /// <summary>
    /// "instagram" and "facebook" each set a target package; any other value leaves the share open
    /// to all apps.
    /// </summary>
    public string name;
    bool isProcessing;
    bool isFocus;
   
    public void ShareBtnPress()
    {

        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }

    IEnumerator ShareScreenshot()
    {
        isProcessing = true;

        yield return new WaitForEndOfFrame();

        // nameArt is set by ArtSettings.ClickPicture, so this shares the artwork that was opened
        // last.
        string destination = Application.persistentDataPath + "/" + GameObject.Find("GameManager").GetComponent<SetPixel>().nameArt + "colored.png";

        yield return new WaitForSecondsRealtime(0.3f);

        // The editor has no Android activity, so it skips straight to the focus wait.
        if (!Application.isEditor)
        {

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Share your image");
            if (name == "instagram")
            {
                intentObject.Call<AndroidJavaObject>("setPackage", "com.instagram.android");
            }
            else if (name == "facebook")
            {
                intentObject.Call<AndroidJavaObject>("setPackage", "com.facebook.katana");
            }
                // The MIME type is set to image/jpeg for the PNG file.
                intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

                AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your image");
                currentActivity.Call("startActivity", chooser);
            
            // The realtime wait gives the chooser time to take focus, so isFocus can go false
            // before the wait below.
            yield return new WaitForSecondsRealtime(1f);
        }

        // The wait ends when OnApplicationFocus(true) sets isFocus, so isProcessing stays set
        // while the app is in the background.
        yield return new WaitUntil(() => isFocus);

        isProcessing = false;
    }

    private void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }
}
