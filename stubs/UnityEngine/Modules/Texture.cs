// Stand-in for the Unity engine (UnityEngine): Texture, Texture2D (pixels as a plain array, PNG read and written) and RenderTexture.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public class Texture : Object
    {
        protected int m_Width, m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; this.depth = depth; name = string.Empty; }
        public int depth { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color32[] m_PixelStore;
        // Instantiate copies a texture member by member: the copy takes its own pixels on first use.
        private object m_StoreOwner;

        private Color32[] m_Pixels
        {
            get
            {
                if (!ReferenceEquals(m_StoreOwner, this))
                {
                    if (m_StoreOwner != null && m_PixelStore != null) m_PixelStore = (Color32[])m_PixelStore.Clone();
                    m_StoreOwner = this;
                }
                return m_PixelStore;
            }
            set { m_PixelStore = value; m_StoreOwner = this; }
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipmap flag is ignored and the format is only recorded. Pixels are always Color32
        /// with no mip levels, so an RGB24 texture here keeps whatever alpha it is given. In Unity
        /// an RGB24 texture has no alpha channel and reads back alpha 1, and mipmap true gives the
        /// texture a mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            name = string.Empty;
            this.format = format;
            Allocate(width, height);
        }

        public TextureFormat format { get; private set; }

        private void Allocate(int w, int h)
        {
            m_Width = Math.Max(0, w);
            m_Height = Math.Max(0, h);
            m_Pixels = new Color32[m_Width * m_Height];
        }

        // Pixels run row by row from the bottom left; coordinates outside are clamped to the edge.
        private int Index(int x, int y)
        {
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return y * m_Width + x;
        }

        /// <summary>
        /// Unity handles an out-of-range coordinate by the texture's wrap mode, which repeats by
        /// default. Here it is always clamped, and an empty texture reads as clear black.
        /// </summary>
        public Color GetPixel(int x, int y) { return m_Pixels.Length == 0 ? new Color(0f, 0f, 0f, 0f) : (Color)m_Pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }
        public Color[] GetPixels()
        {
            Color[] c = new Color[m_Pixels.Length];
            for (int i = 0; i < c.Length; i++) c[i] = m_Pixels[i];
            return c;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = colors[i];
        }
        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }
        public void SetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length < m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, m_Pixels, m_Pixels.Length);
        }

        // Nothing to upload to: the pixels are already where GetPixel reads them.
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        // A new size with its pixels cleared, as Unity's Resize does.
        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        // Reads a PNG (8-bit grey, grey+alpha, RGB, RGBA or palette, not interlaced); false for anything else, the texture unchanged.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            Color32[] px;
            // JPG data gives false here, although Unity's LoadImage also reads JPG.
            if (!Png.Decode(data, out w, out h, out px)) return false;
            m_Width = w; m_Height = h; m_Pixels = px;
            return true;
        }

        public byte[] EncodeToPNG() { return Png.Encode(m_Width, m_Height, m_Pixels); }

        // Minimal PNG codec over System.IO.Compression's zlib streams.
        private static class Png
        {
            private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

            public static bool Decode(byte[] data, out int width, out int height, out Color32[] pixels)
            {
                width = height = 0; pixels = null;
                if (data == null || data.Length < 33) return false;
                for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return false;
                int pos = 8, bitDepth = 0, colorType = 0, interlace = 0;
                byte[] palette = null, paletteAlpha = null;
                MemoryStream idat = new MemoryStream();
                while (pos + 8 <= data.Length)
                {
                    int len = ReadInt(data, pos);
                    string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                    int body = pos + 8;
                    if (len < 0 || body + len > data.Length) return false;
                    if (type == "IHDR")
                    {
                        width = ReadInt(data, body); height = ReadInt(data, body + 4);
                        bitDepth = data[body + 8]; colorType = data[body + 9]; interlace = data[body + 12];
                    }
                    else if (type == "PLTE") { palette = new byte[len]; Array.Copy(data, body, palette, 0, len); }
                    else if (type == "tRNS") { paletteAlpha = new byte[len]; Array.Copy(data, body, paletteAlpha, 0, len); }
                    else if (type == "IDAT") idat.Write(data, body, len);
                    else if (type == "IEND") break;
                    pos = body + len + 4;
                }
                if (width <= 0 || height <= 0 || bitDepth != 8 || interlace != 0) return false;
                int channels;
                switch (colorType)
                {
                    case 0: channels = 1; break;
                    case 2: channels = 3; break;
                    case 3: channels = 1; if (palette == null) return false; break;
                    case 4: channels = 2; break;
                    case 6: channels = 4; break;
                    default: return false;
                }
                int stride = width * channels;
                byte[] raw = new byte[(stride + 1) * height];
                try
                {
                    idat.Position = 0;
                    using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
                    {
                        int read = 0, n;
                        while (read < raw.Length && (n = z.Read(raw, read, raw.Length - read)) > 0) read += n;
                        if (read < raw.Length) return false;
                    }
                }
                catch (InvalidDataException) { return false; }
                byte[] prev = new byte[stride], cur = new byte[stride];
                pixels = new Color32[width * height];
                for (int row = 0; row < height; row++)
                {
                    int f = raw[row * (stride + 1)];
                    Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
                    for (int i = 0; i < stride; i++)
                    {
                        int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                        int add;
                        switch (f)
                        {
                            case 0: add = 0; break;
                            case 1: add = a; break;
                            case 2: add = b; break;
                            case 3: add = (a + b) / 2; break;
                            case 4: add = Paeth(a, b, c); break;
                            default: return false;
                        }
                        cur[i] = (byte)(cur[i] + add);
                    }
                    // PNG rows run top to bottom; Unity's from the bottom.
                    int dst = (height - 1 - row) * width;
                    for (int x = 0; x < width; x++)
                    {
                        int s = x * channels;
                        Color32 p;
                        switch (colorType)
                        {
                            case 0: p = new Color32(cur[s], cur[s], cur[s], 255); break;
                            case 2: p = new Color32(cur[s], cur[s + 1], cur[s + 2], 255); break;
                            case 3:
                                int k = cur[s];
                                if (k * 3 + 2 >= palette.Length) return false;
                                p = new Color32(palette[k * 3], palette[k * 3 + 1], palette[k * 3 + 2], paletteAlpha != null && k < paletteAlpha.Length ? paletteAlpha[k] : (byte)255);
                                break;
                            case 4: p = new Color32(cur[s], cur[s], cur[s], cur[s + 1]); break;
                            default: p = new Color32(cur[s], cur[s + 1], cur[s + 2], cur[s + 3]); break;
                        }
                        pixels[dst + x] = p;
                    }
                    byte[] t = prev; prev = cur; cur = t;
                }
                return true;
            }

            public static byte[] Encode(int width, int height, Color32[] pixels)
            {
                byte[] raw = new byte[(width * 4 + 1) * height];
                for (int row = 0; row < height; row++)
                {
                    int o = row * (width * 4 + 1);
                    raw[o++] = 0;
                    int src = (height - 1 - row) * width;
                    for (int x = 0; x < width; x++)
                    {
                        Color32 p = pixels[src + x];
                        raw[o++] = p.r; raw[o++] = p.g; raw[o++] = p.b; raw[o++] = p.a;
                    }
                }
                MemoryStream z = new MemoryStream();
                using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
                MemoryStream png = new MemoryStream();
                png.Write(Signature, 0, 8);
                byte[] ihdr = new byte[13];
                WriteInt(ihdr, 0, width); WriteInt(ihdr, 4, height);
                ihdr[8] = 8; ihdr[9] = 6;
                WriteChunk(png, "IHDR", ihdr);
                WriteChunk(png, "IDAT", z.ToArray());
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }

            private static int Paeth(int a, int b, int c)
            {
                int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                return pa <= pb && pa <= pc ? a : (pb <= pc ? b : c);
            }
            private static int ReadInt(byte[] d, int o) { return (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3]; }
            private static void WriteInt(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }
            private static void WriteChunk(Stream s, string type, byte[] body)
            {
                byte[] head = new byte[8];
                WriteInt(head, 0, body.Length);
                System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
                s.Write(head, 0, 8);
                s.Write(body, 0, body.Length);
                uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
                crc = Crc32(body, 0, body.Length, crc) ^ 0xFFFFFFFFu;
                byte[] c = new byte[4];
                WriteInt(c, 0, (int)crc);
                s.Write(c, 0, 4);
            }
            private static uint Crc32(byte[] d, int o, int n, uint crc)
            {
                for (int i = o; i < o + n; i++)
                {
                    crc ^= d[i];
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
                return crc;
            }
        }
    }
}
