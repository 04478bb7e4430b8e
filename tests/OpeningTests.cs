/*
 * Opens pictures from the gallery and checks the colouring view they produce: the screen line, the
 * palette, the camera, the logged calls and the colliders built for the squares. The second test
 * writes its own Flower images into a separate art folder and starts the game on that folder. It
 * shows that the palette comes from the pixels of the given art, not from anything fixed for
 * Flower.
 */
using System.IO;
using BigGustave;
using UnityEngine;
using Xunit;

public class OpeningTests : GameTest
{
    [Fact]
    public void ClickingAPictureOpensItsColouringView()
    {
        Assert.Equal("screen: ColorButtons BackArrow | colours: #DC2828* #28B43C #2850DC | camera 15.00 at (0.00, 0.00)", Run("click Unicorn"));
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.ShowAD()", Log);
        Assert.Contains("(515.68, 935.68, 10.00)", Log);
        Assert.Equal(8, SetPixel.numberOfColliders);
        Run("tap 516 936");
        Assert.True(Texture("Art").GetPixel(0, 0) == Red);
        Assert.Equal(7, SetPixel.numberOfColliders);
        Assert.StartsWith("screen: PixelBanner DownPannel AllArts GalleryBanner MyWorksGrid |", Run("click BackArrow"));
        Assert.Contains("| colours: #F0C81E* #963CAA |", Run("click Flower"));
        // Flower gets 9 colliders, each 0.2 units wide.
        Assert.Equal(9, SetPixel.numberOfColliders);
        Assert.Equal(0.2f, GameObject.Find("ColliderSquare(Clone)").GetComponent<BoxCollider2D>().size.x);
    }

    [Fact]
    public void ThePaletteHoldsTheColoursOfEveryRowOfSquares()
    {
        // Flower as a column of 23 grey squares, coloured yellow but for a purple top square.
        string art = Directory.CreateDirectory(Path.Combine(Data, "art")).FullName;
        foreach (string kind in new[] { "Numbered", "Black", "Black2", "Colored" })
        {
            // Each image is 22 pixels wide and 23 × 22 tall, one column of 23 squares.
            PngBuilder png = PngBuilder.Create(22, 23 * 22, false);
            for (int y = 0; y < 23 * 22; y++)
            {
                for (int x = 0; x < 22; x++)
                {
                    // PNG rows count from the top, so y < 22 is the top square. Only the Colored
                    // image has colours; the other three stay plain grey.
                    png.SetPixel(kind != "Colored" ? new Pixel(128) : y < 22 ? new Pixel(150, 60, 170) : new Pixel(240, 200, 30), x, y);
                }
            }
            File.WriteAllBytes(Path.Combine(art, "Flower" + kind + ".png"), png.Save());
            // Unicorn is copied unchanged so that both pictures are present in the new folder.
            File.Copy(Path.Combine(Art, "Unicorn" + kind + ".png"), Path.Combine(art, "Unicorn" + kind + ".png"));
        }
        Game.Start(art, Data);
        // Yellow covers 22 of the 23 squares and is still listed first and selected, although
        // purple is at the top.
        Assert.Contains("| colours: #F0C81E* #963CAA |", Run("click Flower"));
    }
}
