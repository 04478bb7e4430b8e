using UnityEngine;
using System.IO;

/// <summary>
/// Writes a picture as name.png into the phone's public Pictures folder and asks Android's media
/// scanner to list it, so it shows in the phone's gallery.
/// </summary>
public class GallerySaver
{
    public static void SavePictureToGallery(byte[] bytes, string name)
    {
        string path;
        using (AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment"))
        {
            using (AndroidJavaObject pictures = environment.CallStatic<AndroidJavaObject>("getExternalStoragePublicDirectory", environment.GetStatic<string>("DIRECTORY_PICTURES")))
            {
                path = pictures.Call<string>("getAbsolutePath") + "/" + name + ".png";
            }
        }
        File.WriteAllBytes(path, bytes);
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass scanner = new AndroidJavaClass("android.media.MediaScannerConnection"))
                {
                    scanner.CallStatic("scanFile", activity, new string[] { path }, null, null);
                }
            }
        }
    }
}
