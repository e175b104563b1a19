// Stand-in for UnityEngine.Texture, Texture2D and Sprite (Unity's engine is not available here): pixels in memory, written as PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
        private int widthValue;
        private int heightValue;

        protected Texture()
        {
        }

        public int width
        {
            get { return widthValue; }
        }

        public int height
        {
            get { return heightValue; }
        }

        protected void SetSize(int _width, int _height)
        {
            widthValue = _width;
            heightValue = _height;
        }
    }

    /// <summary>Pixels in memory, row 0 at the bottom as in Unity. Nothing is drawn, so the screen that
    /// ReadPixels reads is blank: the main camera's background colour, or black without one.</summary>
    public class Texture2D : Texture
    {
        private Color[] pixels;
        private TextureFormat formatValue;

        internal Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int _width, int _height) : this(_width, _height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// _mipChain is ignored in this stub, which keeps a single level of pixels, where Unity
        /// with true also allocates the mipmap levels.
        /// </summary>
        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain)
        {
            SetSize(Math.Max(1, _width), Math.Max(1, _height));
            formatValue = _format;
            pixels = new Color[width * height];
        }

        public TextureFormat format
        {
            get { return formatValue; }
        }

        public Color GetPixel(int _x, int _y)
        {
            return pixels[Index(_x, _y)];
        }

        public void SetPixel(int _x, int _y, Color _color)
        {
            pixels[Index(_x, _y)] = _color;
        }

        /// <summary>
        /// Empty in this stub, where Unity uploads the changed pixels to the GPU; here GetPixel and
        /// EncodeToPNG read the array itself, so pixels set without Apply still show.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// _source.x, _source.y and _recalculateMipMaps are ignored in this stub; Unity copies that
        /// rectangle of the active render target.
        /// </summary>
        public void ReadPixels(Rect _source, int _destX, int _destY, bool _recalculateMipMaps)
        {
            Camera camera = Camera.main;
            Color screen = camera != null ? camera.backgroundColor : Color.black;
            for (int y = 0; y < (int)_source.height; y++)
            {
                for (int x = 0; x < (int)_source.width; x++)
                {
                    int tx = _destX + x;
                    int ty = _destY + y;
                    if (tx >= 0 && ty >= 0 && tx < width && ty < height)
                    {
                        pixels[ty * width + tx] = screen;
                    }
                }
            }
        }

        /// <summary>The pixels as an 8-bit RGBA PNG file.</summary>
        public byte[] EncodeToPNG()
        {
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = height - 1; y >= 0; y--)
                {
                    zlib.WriteByte(0);
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        zlib.WriteByte(c.r);
                        zlib.WriteByte(c.g);
                        zlib.WriteByte(c.b);
                        zlib.WriteByte(c.a);
                    }
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge in this stub, so GetPixel(-1, 0)
        /// gives pixel (0, 0); Unity's GetPixel clamps or repeats by the texture's wrapMode.
        /// </summary>
        private int Index(int _x, int _y)
        {
            int x = Mathf.Clamp(_x, 0, width - 1);
            int y = Mathf.Clamp(_y, 0, height - 1);
            return y * width + x;
        }

        private static void WriteChunk(Stream _stream, string _type, byte[] _data)
        {
            byte[] chunk = new byte[_data.Length + 12];
            WriteBigEndian(chunk, 0, (uint)_data.Length);
            for (int i = 0; i < 4; i++) { chunk[4 + i] = (byte)_type[i]; }
            Array.Copy(_data, 0, chunk, 8, _data.Length);
            WriteBigEndian(chunk, 8 + _data.Length, Crc(chunk, 4, _data.Length + 4));
            _stream.Write(chunk, 0, chunk.Length);
        }

        private static void WriteBigEndian(byte[] _buffer, int _offset, uint _value)
        {
            _buffer[_offset] = (byte)(_value >> 24);
            _buffer[_offset + 1] = (byte)(_value >> 16);
            _buffer[_offset + 2] = (byte)(_value >> 8);
            _buffer[_offset + 3] = (byte)_value;
        }

        private static uint Crc(byte[] _buffer, int _offset, int _count)
        {
            uint crc = 0xFFFFFFFFu;
            for (int i = _offset; i < _offset + _count; i++)
            {
                crc ^= _buffer[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }

    /// <summary>A part of a texture shown by UI; nothing is drawn, the values are kept.</summary>
    public class Sprite : Object
    {
        private Texture2D textureValue;
        private Rect rectValue;
        private Vector2 pivotValue;
        private float pixelsPerUnitValue = 100f;

        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot)
        {
            return Create(_texture, _rect, _pivot, 100f);
        }

        public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot, float _pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.textureValue = _texture;
            sprite.rectValue = _rect;
            sprite.pivotValue = new Vector2(_pivot.x * _rect.width, _pivot.y * _rect.height);
            sprite.pixelsPerUnitValue = _pixelsPerUnit;
            return sprite;
        }

        public Texture2D texture
        {
            get { return textureValue; }
        }

        public Rect rect
        {
            get { return rectValue; }
        }

        /// <summary>In pixels from the rectangle's corner, as Unity gives it.</summary>
        public Vector2 pivot
        {
            get { return pivotValue; }
        }

        public float pixelsPerUnit
        {
            get { return pixelsPerUnitValue; }
        }
    }
}
