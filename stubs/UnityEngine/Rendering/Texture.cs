// Stand-in for Unity (UnityEngine.Texture, Texture2D, RenderTexture, Sprite, Font, WebCamTexture, WebCamDevice,
// ScreenCapture): textures keep a pixel array that scripts set and read back, and that EncodeToPNG/LoadImage write and
// read as real PNG. Nothing is drawn: the screen and render textures read back black. There is no camera device.
namespace UnityEngine
{
    using System;
    using System.IO;
    using System.IO.Compression;

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Texture : Object
    {
        internal int w, h;

        public int width => w;
        public int height => h;
    }

    public class Texture2D : Texture
    {
        Color[] pixels = new Color[0];

        Texture2D() { }   // for Instantiate

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        void Resize(int width, int height)
        {
            w = Math.Max(width, 0);
            h = Math.Max(height, 0);
            pixels = new Color[w * h];
        }

        bool HasAlpha => format != TextureFormat.RGB24 && format != TextureFormat.RGB565;

        // Coordinates outside the texture repeat, as with Unity's default wrap mode.
        int Index(int x, int y) => ((y % h + h) % h) * w + (x % w + w) % w;

        internal Color GetPixel(int x, int y)
        {
            if (w == 0 || h == 0) return Color.clear;
            Color c = pixels[Index(x, y)];
            return HasAlpha ? c : new Color(c.r, c.g, c.b, 1f);
        }

        public void SetPixel(int x, int y, Color color) { if (w > 0 && h > 0) pixels[Index(x, y)] = color; }

        // Bilinear filtering between the four texels around (u, v), in 0..1 units.
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * w - 0.5f, y = v * h - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color top = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.LerpUnclamped(bottom, top, fy);
        }

        // Packs the textures into this one in rows (left to right, bottom to top) and gives each one's place in 0..1 units.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize = 2048, bool makeNoLongerReadable = false)
        {
            var places = new (int x, int y)[textures.Length];
            int x = 0, y = 0, rowHeight = 0, width = 1, height = 1;
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                if (t == null) continue;
                if (x > 0 && x + t.w > maximumAtlasSize) { x = 0; y += rowHeight + padding; rowHeight = 0; }
                places[i] = (x, y);
                x += t.w + padding;
                rowHeight = Math.Max(rowHeight, t.h);
                width = Math.Max(width, x - padding);
                height = Math.Max(height, y + rowHeight);
            }
            int PowerOfTwo(int v) { int p = 1; while (p < v) p *= 2; return Math.Min(p, maximumAtlasSize); }
            Resize(PowerOfTwo(width), PowerOfTwo(height));
            var rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                if (t == null) continue;
                // Unity scales textures down when they do not fit the maximum atlas size. Here,
                // texels past the atlas's edge are cut off.
                for (int ty = 0; ty < t.h; ty++)
                    for (int tx = 0; tx < t.w; tx++)
                        if (places[i].x + tx < w && places[i].y + ty < h) SetPixel(places[i].x + tx, places[i].y + ty, t.GetPixel(tx, ty));
                rects[i] = new Rect((float)places[i].x / w, (float)places[i].y / h, (float)t.w / w, (float)t.h / h);
            }
            return rects;
        }

        /// <summary>
        /// Unity uploads the pixels to the GPU here. This stub reads and writes the pixel array
        /// directly, so there is nothing to do.
        /// </summary>
        public void Apply() { }

        // Reads from the active render target; nothing is ever drawn, so it reads black.
        public void ReadPixels(Rect source, int destX, int destY) => ReadPixels(source, destX, destY, true);

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    if (destX + i < w && destY + j < h) SetPixel(destX + i, destY + j, Color.black);
        }

        // A real PNG: 8-bit RGBA, rows from the top, as Unity writes it.
        public byte[] EncodeToPNG()
        {
            var raw = new byte[h * (w * 4 + 1)];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Color32 c = GetPixel(x, h - 1 - y);
                    int o = y * (w * 4 + 1) + 1 + x * 4;
                    raw[o] = c.r; raw[o + 1] = c.g; raw[o + 2] = c.b; raw[o + 3] = c.a;
                }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BigEndian(header, 0, w);
            BigEndian(header, 4, h);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            BigEndian(b, 0, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            BigEndian(b, 8 + data.Length, (int)Crc32.Update(0, b, 4, 4 + data.Length));
            s.Write(b, 0, b.Length);
        }

        // Reads a PNG (8-bit grey, RGB or RGBA, not interlaced) fully; a JPEG or another PNG gives its size, blank.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0xFF && data[1] == 0xD8) return LoadJpegSize(data);
            if (data[0] != 137 || data[1] != 80 || data[2] != 78 || data[3] != 71 || data.Length < 29) return false;
            int width = BigEndian(data, 16), height = BigEndian(data, 20), depth = data[24], colorType = data[25];
            var idat = new MemoryStream();
            for (int at = 8; at + 8 <= data.Length;)
            {
                int length = BigEndian(data, at);
                if (length < 0 || at + 12 + length > data.Length) break;
                if (data[at + 4] == 'I' && data[at + 5] == 'D' && data[at + 6] == 'A' && data[at + 7] == 'T') idat.Write(data, at + 8, length);
                at += 12 + length;
            }
            int channels = colorType == 6 ? 4 : colorType == 2 ? 3 : colorType == 0 ? 1 : 0;
            format = channels == 3 ? TextureFormat.RGB24 : TextureFormat.RGBA32;
            Resize(width, height);
            // Unity also decodes other bit depths, palettes and interlaced images. Here they keep
            // their size and stay blank, but the call still returns true.
            if (depth != 8 || channels == 0 || data[28] != 0) return true;
            idat.Position = 0;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] bytes = raw.ToArray();
            int stride = width * channels;
            var prev = new byte[stride];
            for (int y = 0; y < height && (y + 1) * (stride + 1) <= bytes.Length; y++)
            {
                var line = new byte[stride];
                int filter = bytes[y * (stride + 1)];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int predicted = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    line[i] = (byte)(bytes[y * (stride + 1) + 1 + i] + predicted);
                }
                for (int x = 0; x < width; x++)
                {
                    int o = x * channels;
                    pixels[(height - 1 - y) * width + x] = channels == 1 ? new Color32(line[o], line[o], line[o], 255)
                        : new Color32(line[o], line[o + 1], line[o + 2], channels == 4 ? line[o + 3] : (byte)255);
                }
                prev = line;
            }
            return true;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        bool LoadJpegSize(byte[] data)
        {
            for (int at = 2; at + 9 < data.Length;)
            {
                if (data[at] != 0xFF) return false;
                int marker = data[at + 1], length = data[at + 2] << 8 | data[at + 3];
                if (marker >= 0xC0 && marker <= 0xC3)
                {
                    format = TextureFormat.RGB24;
                    Resize(data[at + 7] << 8 | data[at + 8], data[at + 5] << 8 | data[at + 6]);
                    return true;
                }
                at += 2 + length;
            }
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        RenderTexture() { }

        public static RenderTexture active { get; set; }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }
    }

    public sealed class Font : Object
    {
        public Font() { }
    }

    public enum WebCamKind { WideAngle = 1, Telephoto = 2, ColorAndDepth = 3, UltraWideAngle = 4 }

    public struct WebCamDevice
    {
        public string name => null;
        public bool isFrontFacing => false;
        public WebCamKind kind => WebCamKind.WideAngle;
        public string depthCameraName => null;
        public bool isAutoFocusPointSupported => false;
    }

    // A machine with no camera: there are no devices, and a WebCamTexture gets no picture.
    public sealed class WebCamTexture : Texture
    {
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) { }

        public static WebCamDevice[] devices => new WebCamDevice[0];
        public bool videoVerticallyMirrored => false;
        public int videoRotationAngle => 0;
        public void Play() { }
        public void Pause() { }
        public void Stop() { }
    }

    public static class ScreenCapture
    {
        // Nothing is drawn: a capture is a black picture of the screen's size.
        public static Texture2D CaptureScreenshotAsTexture()
        {
            var t = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            t.ReadPixels(new Rect(0f, 0f, t.width, t.height), 0, 0);
            return t;
        }
    }
}
