// Stands in for what Unity draws with: an orthographic Camera, Texture2D (y = 0 is the bottom row;
// PNGs through BigGustave), Sprite, SpriteRenderer, Canvas, and Resources, which reads
// <art folder>/<name>.png.
using System;
using System.IO;
using BigGustave;

namespace UnityEngine
{
    /// <summary>
    /// Maps screen points with orthographic math whatever orthographic says, and ignores the
    /// camera's rotation; Unity projects in perspective when orthographic is false.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // The screen's height spans twice orthographicSize world units, centred on the camera.
        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) / UnitsPerPixel, Screen.height / 2f + (p.y - c.y) / UnitsPerPixel, p.z - c.z);
        }
    }

    public class Texture2D : Object
    {
        Color[] pixels = Array.Empty<Color>();

        public int width { get; private set; }
        public int height { get; private set; }

        internal void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y) => pixels[y * width + x];

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        /// <summary>
        /// Does nothing in this stub. In Unity, Apply uploads the changed pixels to the GPU, so
        /// without it on-screen drawing would lag behind SetPixel.
        /// </summary>
        public void Apply()
        {
        }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            Png png = Png.Open(data);
            tex.Resize(png.Width, png.Height);
            for (int y = 0; y < png.Height; y++)
            {
                for (int x = 0; x < png.Width; x++)
                {
                    Pixel p = png.GetPixel(x, png.Height - 1 - y);
                    tex.SetPixel(x, y, new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f));
                }
            }
            return true;
        }

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            PngBuilder png = PngBuilder.Create(tex.width, tex.height, true);
            for (int y = 0; y < tex.height; y++)
            {
                for (int x = 0; x < tex.width; x++)
                {
                    Color c = tex.GetPixel(x, y);
                    png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, tex.height - 1 - y);
                }
            }
            return png.Save();
        }

        static byte Byte(float f) => (byte)Math.Round(Math.Clamp(f, 0, 1) * 255);
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
    }

    public static class Resources
    {
        // Read afresh at each call, or null when there is no such picture.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Host.artFolder, path + ".png");
            if (!File.Exists(file))
            {
                return null;
            }
            Texture2D texture = new Texture2D();
            texture.LoadImage(File.ReadAllBytes(file));
            // Builds a Sprite for every call, so a T that a Sprite cannot be cast to throws
            // InvalidCastException; Unity would load an asset of the requested type.
            return (T)(Object)new Sprite { texture = texture };
        }
    }
}
