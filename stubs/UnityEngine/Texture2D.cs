// Part of the plain stand-in for the Unity engine: textures. There is no display: the screen that
// ReadPixels reads is blank (opaque black), and EncodeToPNG writes a real PNG of the pixels.
using System.IO;
using BigGustave;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        int w, h;
        byte[] rgba;    // 4 bytes a pixel, rows from the bottom as in Unity

        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
            rgba = new byte[4 * width * height];
        }

        public int width => w;
        public int height => h;

        public void ReadPixels(Rect source, int destX, int destY)
        {
            int sx = (int)source.x, sy = (int)source.y;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x, ty = destY + y;
                    bool onScreen = sx + x >= 0 && sx + x < Screen.width && sy + y >= 0 && sy + y < Screen.height;
                    if (!onScreen || tx < 0 || tx >= w || ty < 0 || ty >= h)
                        continue;
                    int i = 4 * (ty * w + tx);
                    rgba[i] = rgba[i + 1] = rgba[i + 2] = 0;
                    rgba[i + 3] = 255;
                }
            }
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            PngBuilder png = PngBuilder.Create(w, h, true);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int i = 4 * (y * w + x);
                    png.SetPixel(new Pixel(rgba[i], rgba[i + 1], rgba[i + 2], rgba[i + 3], false), x, h - 1 - y);
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                png.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
