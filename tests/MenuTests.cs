/*
 * Checks the menu panels, stored settings, the back key, and how pinch and drag move the camera
 * and the art. Assertions read the screen line that Run returns, count calls in the captured
 * console log with Regex, and inspect PlayerPrefs, UI toggles and the main camera. Time-dependent
 * behaviour is stepped with wait commands, then checked against ranges.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuButtonsSwitchPanelsWithASound()
    {
        Assert.StartsWith("screen: PixelBanner DownPannel MyWorksGrid |", Run("click MyWorksButton"));
        Assert.StartsWith("screen: PixelBanner DownPannel MyWorksGrid Settings |", Run("click MoreButton"));
        Assert.StartsWith("screen: PixelBanner DownPannel AllArts GalleryBanner MyWorksGrid |", Run("click GalleryButton"));
        // Each of the three panel switches plays one sound.
        Assert.Equal(3, Regex.Matches(Log, "AudioSource.Play: Audio").Count);
    }

    [Fact]
    public void SettingsAreStoredShownAndMuteTheSound()
    {
        // The fallback of -1 shows the key is already stored as 0 after the first start, not
        // merely missing.
        Assert.Equal(0, PlayerPrefs.GetInt("VibrationOnError", -1));
        Run("click MoreButton", "click VibrationOnError");
        Assert.Equal(1, PlayerPrefs.GetInt("VibrationOnError"));
        Restart();
        Run("click MoreButton");
        Assert.True(GameObject.Find("VibrationOnError").GetComponent<Toggle>().isOn);
        Assert.True(GameObject.Find("Sound").GetComponent<Toggle>().isOn);
        // Only log output written after this point is searched, so sounds from earlier commands
        // don't count.
        string before = Log;
        Run("click Sound", "click GalleryButton", "click Unicorn");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
        Assert.DoesNotContain("AudioSource.Play", Log.Substring(before.Length));
        // With red selected, this tap hits a square that needs green, an error that vibrates
        // exactly once.
        Run("tap 540 936", "wait 5");
        Assert.Single(Regex.Matches(Log, "Handheld.Vibrate"));
        Restart();
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void BackKeyExitsThroughTheOneController()
    {
        myAdController first = myAdController._AdController;
        Run("click Unicorn", "click BackArrow");
        // Reopening the gallery keeps the first controller instance.
        Assert.Same(first, myAdController._AdController);
        Assert.Same(first.gameObject, GameObject.Find("myAdController"));
        Assert.Equal("the app has exited", Run("back"));
        Assert.Single(Regex.Matches(Log, "currentActivity.exit()"));
    }

    [Fact]
    public void PinchZoomsSpringsBackAndFadesTheBlackArt()
    {
        Assert.Contains("camera 5.00 at", Run("click Unicorn", "pinch 20"));
        // The last argument compares to two decimal places.
        Assert.Equal(2f / 7.54f, GameObject.FindGameObjectWithTag("BlackArt").GetComponent<SpriteRenderer>().color.a, 2);
        Run("wait 100", "pinch -40");
        // Zooming out past the normal size of 15 is allowed for a while, then springs back toward
        // 15.
        Assert.InRange(Camera.main.orthographicSize, 20f, 25f);
        Run("wait 100");
        Assert.InRange(Camera.main.orthographicSize, 14.5f, 15f);
    }

    [Fact]
    public void DragPansTheZoomedCameraWithinBounds()
    {
        Assert.Contains("camera 5.00 at (-1.50, 0.00)", Run("click Unicorn", "pinch 20", "drag 540 1400 200 0"));
        // A drag far to the left is clamped at x = 14.
        Assert.Contains("at (14.00, 0.00)", Run("drag 540 1400 -3000 0"));
        Run("drag 540 1400 10 0", "pinch -40", "wait 60");
        // Zooming back out recentres the camera.
        Assert.Equal(0f, Camera.main.transform.position.x);
    }

    [Fact]
    public void DragMovesTheZoomedArtAndItIsNudgedBack()
    {
        Transform art = GameObject.FindGameObjectWithTag("Art").transform;
        Run("click Unicorn", "drag 540 1400 200 0");
        // Without zoom, a drag does not move the art.
        Assert.Equal(0f, art.position.x);
        Run("pinch 20", "drag 540 1400 200 0");
        // At orthographicSize 5, one pixel spans 2 × 5 / 1920 world units, so a 200-pixel drag
        // moves about 1.04.
        Assert.Equal(200 * 10f / 1920, art.position.x, 2);
        Run("drag 540 1400 1500 0");
        float outside = art.position.x;
        Run("wait 1");
        // One wait pulls the art back by 4 × 0.06 = 0.24.
        Assert.Equal(outside - 4 * 0.06f, art.position.x, 3);
        Run("wait 60");
        Assert.InRange(art.position.x, 4.72f, 4.78f);
    }
}
