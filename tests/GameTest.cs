using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene on a fresh data folder and runs the README's commands on it.
public abstract class GameTest : IDisposable
{
    protected static readonly Color Red = Rgb(220, 40, 40), Green = Rgb(40, 180, 60), Yellow = Rgb(240, 200, 30), Grey = Rgb(128, 128, 128);
    protected static readonly string Art = Path.Combine(AppContext.BaseDirectory, "Resources");
    protected readonly string Data = Directory.CreateTempSubdirectory("game").FullName;
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(log);
        Restart();
    }

    // A new run of the app on the same phone storage.
    protected void Restart() => Game.Start(Art, Data);

    protected static string Run(params string[] commands) => commands.Aggregate("", (_, command) => Game.Command(command));

    // Paints every square of Flower: yellow (the first colour) at the corners and centre, then purple.
    protected static string PaintFlower() => Run("click Flower", "tap 526 946", "tap 554 946", "tap 540 960", "tap 526 974", "tap 554 974",
        "click Color1", "tap 540 946", "tap 526 960", "tap 554 960", "tap 540 974");

    protected string Log => log.ToString();

    protected static SetPixel SetPixel => GameObject.FindGameObjectWithTag("GameManager").GetComponent<SetPixel>();

    protected static Texture2D Texture(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<SpriteRenderer>().sprite.texture;

    protected static Color Rgb(int r, int g, int b) => new Color(r / 255f, g / 255f, b / 255f, 1);

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Data, true);
        Assert.Empty(Host.Errors);
    }
}
