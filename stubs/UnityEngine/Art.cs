// Stand-in for the Unity engine (UnityEngine): textures and sprites as blank art. Nothing is drawn, so a
// texture read from the screen is one flat grey; EncodeToJPG writes that picture as a real baseline JPEG.
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
        }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }

        // Greyscale baseline JPEG: every 8x8 block is the level-shift grey (DC 0, no AC), coded with
        // one-symbol Huffman tables, so each block takes two zero bits.
        public byte[] EncodeToJPG()
        {
            var o = new MemoryStream();
            void W(params int[] b) { foreach (var x in b) o.WriteByte((byte)x); }
            W(0xFF, 0xD8, 0xFF, 0xE0, 0, 16, 'J', 'F', 'I', 'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0);
            W(0xFF, 0xDB, 0, 67, 0); for (int i = 0; i < 64; i++) W(1);
            W(0xFF, 0xC0, 0, 11, 8, height >> 8, height & 255, width >> 8, width & 255, 1, 1, 0x11, 0);
            foreach (var cls in new[] { 0x00, 0x10 }) { W(0xFF, 0xC4, 0, 20, cls, 1); for (int i = 0; i < 15; i++) W(0); W(0); }
            W(0xFF, 0xDA, 0, 8, 1, 1, 0, 0, 63, 0);
            long bits = 2L * ((width + 7) / 8) * ((height + 7) / 8);
            for (long i = 0; i < bits / 8; i++) W(0);
            if (bits % 8 != 0) W((1 << (int)(8 - bits % 8)) - 1); // pad with one-bits
            W(0xFF, 0xD9);
            return o.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));

        // pivot is normalised (0..1) as in Unity's call; the property answers it in pixels as Unity does.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }
}
