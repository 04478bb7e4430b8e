/*
 * Finishes Flower with PaintFlower, then works the finish and share panels: closing them, saving
 * the picture to the phone's gallery and sending it to other apps. The Android calls appear as
 * text in the captured log, so each test checks them by matching that text.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShareTests : GameTest
{
    [Fact]
    public void ShareWindowOpensFromTheFinishPanelAndCloses()
    {
        PaintFlower();
        Assert.StartsWith("screen: ColorButtons BackArrow |", Run("click CloseFinish"));
        Run("click BackArrow", "click Flower");
        Assert.StartsWith("screen: ColorButtons BackArrow ShareWindow |", Run("click Share"));
        Assert.True(GameObject.Find("ShareImage").GetComponent<Image>().sprite.texture.GetPixel(0, 0) == Grey);
        Assert.StartsWith("screen: ColorButtons BackArrow |", Run("click BackShare"));
    }

    [Fact]
    public void SaveImagePutsThePaintedPictureInThePhonesGallery()
    {
        PaintFlower();
        // Deleting the saved file means the copy in Pictures must match a file SaveImage writes
        // afresh.
        File.Delete(Path.Combine(Data, "Flowercolored.png"));
        Run("click Share", "click SaveImage");
        string saved = Path.Combine(Data, "Pictures", "Flower.png");
        Assert.Equal(File.ReadAllBytes(Path.Combine(Data, "Flowercolored.png")), File.ReadAllBytes(saved));
        Assert.Contains("android.media.MediaScannerConnection.scanFile(com.unity3d.player.UnityPlayer.currentActivity, [" + saved + "], null, null)", Log);
    }

    [Fact]
    public void ShareSendsTheSavedPictureOncePerPress()
    {
        PaintFlower();
        // The second Instagram press comes before any wait and sends nothing, so only one
        // startActivity appears.
        Run("click Share", "click Instagram", "click Instagram", "wait 100");
        string intent = "android.content.Intent{setAction(android.intent.action.SEND), putExtra(android.intent.extra.STREAM, android.net.Uri.parse(file://"
            + Data + "/Flowercolored.png)), putExtra(android.intent.extra.TEXT, Share your image), ";
        Assert.Single(Regex.Matches(Log, "startActivity"));
        Assert.Contains("startActivity(android.content.Intent.createChooser(" + intent + "setPackage(com.instagram.android), setType(image/jpeg)}, Share your image))", Log);
        Run("click Instagram", "click ShareOther", "wait 100");
        // After the wait, both presses send, taking the count from 1 to 3.
        Assert.Equal(3, Regex.Matches(Log, "startActivity").Count);
        // ShareOther's intent has no setPackage, so the chooser is not limited to one app.
        Assert.Contains("createChooser(" + intent + "setType(image/jpeg)}", Log);
    }
}
