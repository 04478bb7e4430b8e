/*
 * Drives the colouring view through text commands and checks what painting leaves behind: texture
 * pixels, highlight marks, SetPixel's collider count, PlayerPrefs entries and files in the data
 * folder. Each test starts from GameTest's fresh scene and empty data folder. Run returns only the
 * last command's output, so a screen or palette assertion reflects the final step. Restart keeps
 * the data folder, which is how these tests check that progress survives a new run.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ColouringTests : GameTest
{
    [Fact]
    public void GalleryShowsSavedProgress()
    {
        // Puts a fully coloured Flower under the name the game reads saved progress from. After
        // Restart, Flower's gallery thumbnail is yellow while the untouched Unicorn stays grey.
        File.Copy(Path.Combine(Art, "FlowerColored.png"), Path.Combine(Data, "Flowercolored.png"));
        Restart();
        Assert.True(GameObject.Find("FlowerImage").GetComponent<Image>().sprite.texture.GetPixel(0, 0) == Yellow);
        Assert.True(GameObject.Find("UnicornImage").GetComponent<Image>().sprite.texture.GetPixel(0, 0) == Grey);
    }

    [Fact]
    public void PickingAColourHighlightsItsSquaresStillToPaint()
    {
        // The tap paints the red square at pixel (0, 0) first. Picking Color1 then moves the * to
        // green.
        Assert.Contains("colours: #DC2828 #28B43C* #2850DC |", Run("click Unicorn", "tap 516 936", "click Color1"));
        Texture2D marks = Texture("BlackArt2");
        // Squares that still need green get a 0.3-alpha mark on BlackArt2, and every other square
        // is cleared to 0.
        Assert.Equal(0.3f, marks.GetPixel(38, 0).a);
        Assert.Equal(0.3f, marks.GetPixel(76, 38).a);
        Assert.Equal(0f, marks.GetPixel(0, 38).a);
        Assert.Contains("colours: #DC2828* #28B43C #2850DC |", Run("click Color0"));
        Assert.Equal(0f, marks.GetPixel(38, 0).a);
        Assert.Equal(0.3f, marks.GetPixel(0, 38).a);
        // Pixel (0, 0) needs red but was already painted, so it stays unmarked even with red
        // selected.
        Assert.Equal(0f, marks.GetPixel(0, 0).a);
    }

    [Fact]
    public void TappingPaintsOnlyTheSelectedColour()
    {
        // With VibrationOnColoring switched on, this tap uses red on a square that needs green.
        // Nothing is painted, the collider count stays at 8, and there is no vibration.
        Run("click MoreButton", "click VibrationOnColoring", "click GalleryButton", "click Unicorn", "tap 540 936");
        Assert.True(Texture("Art").GetPixel(38, 0) == Color.white);
        Assert.True(Texture("BlackArt2").GetPixel(38, 0).a > 0);
        Assert.Equal(8, SetPixel.numberOfColliders);
        Assert.DoesNotContain("Handheld.Vibrate", Log);
        // With green selected, the same tap paints the square, removes one collider (8 to 7) and
        // vibrates.
        Run("click Color1", "tap 540 936");
        Assert.True(Texture("Art").GetPixel(38, 0) == Green);
        Assert.True(Texture("BlackArt").GetPixel(75, 37) == Green);
        Assert.Equal(7, SetPixel.numberOfColliders);
        Assert.Contains("Handheld.Vibrate", Log);
    }

    [Fact]
    public void PaintedPicturesAreListedOnceUnderMyWorks()
    {
        Run("click Unicorn");
        // Opening a picture alone adds nothing to the list.
        Assert.Equal(0, PlayerPrefs.GetInt("NumberOfMyWorks"));
        Run("tap 516 936", "tap 516 960", "click BackArrow", "click Unicorn");
        Assert.Equal(8, SetPixel.numberOfColliders);
        Run("tap 564 984", "click BackArrow", "click Flower", "tap 526 946");
        // Unicorn was painted in two separate sessions yet appears once, so the count is 2 with
        // Flower.
        Assert.Equal(2, PlayerPrefs.GetInt("NumberOfMyWorks"));
        Assert.Equal("Unicorn", PlayerPrefs.GetString("MyWork1"));
        Assert.Equal("Flower", PlayerPrefs.GetString("MyWork2"));
    }

    [Fact]
    public void PaintingTheLastSquareFinishesThePicture()
    {
        // After the last square, both colours gain !, purple keeps the * as the colour last
        // picked, and FinishArt joins the screen.
        Assert.Equal("screen: ColorButtons BackArrow FinishArt | colours: #F0C81E! #963CAA*! | camera 15.00 at (0.00, 0.00)", PaintFlower());
    }

    [Fact]
    public void BackSavesProgressAndReopeningResumesIt()
    {
        Run("click Flower", "tap 526 946");
        Assert.StartsWith("screen: PixelBanner DownPannel AllArts GalleryBanner MyWorksGrid |", Run("click BackArrow"));
        // Leaving the view writes the progress file and refreshes the gallery thumbnail.
        Assert.True(File.Exists(Path.Combine(Data, "Flowernumbered.png")));
        Assert.True(GameObject.Find("FlowerImage").GetComponent<Image>().sprite.texture.GetPixel(0, 0) == Yellow);
        Restart();
        Run("click Flower");
        Assert.True(Texture("Art").GetPixel(0, 0) == Yellow);
        Assert.True(Texture("Art").GetPixel(22, 0) == Color.white);
        // Flower starts with 9 squares, and the one painted before Restart is not offered again,
        // leaving 8.
        Assert.Equal(8, SetPixel.numberOfColliders);
    }

    [Fact]
    public void MyWorksCopiesOpenTheSamePicture()
    {
        Run("click Flower", "tap 526 946", "click BackArrow");
        Assert.StartsWith("screen: PixelBanner DownPannel MyWorksGrid |", Run("click MyWorksButton"));
        // Reopening a copy must still edit the same artwork.
        Assert.Same(GameObject.Find("MyWorksGrid").transform, GameObject.Find("Flower(Clone)").transform.parent);
        Run("click Flower(Clone)", "tap 540 960");
        Assert.Equal("Flower", SetPixel.nameArt);
        Assert.True(Texture("Art").GetPixel(0, 0) == Yellow);
        // The tap paints the yellow centre square, so 9 squares minus the two painted ones leaves
        // 7.
        Assert.Equal(7, SetPixel.numberOfColliders);
    }
}
