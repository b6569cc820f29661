// Stands in for the Unity engine's graphics and physics: Texture, Texture2D, ImageConversion (real PNG files),
// RenderTexture, Camera, Ray, RaycastHit, Physics, Collider, BoxCollider, Animator, LineRenderer.
// Nothing is drawn: a render is a blank (black) image of the asked size; rays hit nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public sealed class Texture2D : Texture
    {
        internal byte[] px;  // RGBA, row 0 at the bottom
        internal TextureFormat format;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }
        internal void Resize(int w, int h)
        {
            base.width = w;
            base.height = h;
            px = new byte[Math.Max(0, w * h * 4)];
        }
        public override int width { get => base.width; set { } }
        public override int height { get => base.height; set { } }
        /// <summary>Copies the rect of the active render texture (blank: black) to (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var rt = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int dx = destX + x, dy = destY + y, sx = (int)source.x + x, sy = (int)source.y + y;
                    if (dx < 0 || dy < 0 || dx >= width || dy >= height) continue;
                    int d = (dy * width + dx) * 4;
                    if (rt != null && sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height) Array.Copy(rt.px, (sy * rt.width + sx) * 4, px, d, 4);
                    else { px[d] = px[d + 1] = px[d + 2] = 0; px[d + 3] = 255; }
                }
        }
        /// <summary>
        /// Does nothing in this stub, while Unity uploads the pixels to the GPU here; this stub's
        /// readers, such as EncodeToPNG, read the pixel array directly.
        /// </summary>
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        internal byte[] px;
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            px = new byte[width * height * 4];
            for (int i = 3; i < px.Length; i += 4) px[i] = 255;
        }
    }

    public static class ImageConversion
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] crcTable;

        /// <summary>A PNG of the texture's pixels (RGB for RGB24 textures, else RGBA).</summary>
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int w = tex.width, h = tex.height, bpp = tex.format == TextureFormat.RGB24 ? 3 : 4;
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++) raw.Write(tex.px, (y * w + x) * 4, bpp);
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var o = new MemoryStream();
            o.Write(Signature);
            var hdr = new byte[13];
            BE(hdr, 0, (uint)w);
            BE(hdr, 4, (uint)h);
            hdr[8] = 8;
            hdr[9] = (byte)(bpp == 4 ? 6 : 2);
            Chunk(o, "IHDR", hdr);
            Chunk(o, "IDAT", z.ToArray());
            Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }

        /// <summary>Reads a PNG (8-bit RGB or RGBA, not interlaced); the texture takes its size and pixels.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            // Unity also loads JPEG data and PNGs of other bit depths and color types; in this
            // stub those give false, and the texture keeps its old size and pixels because it is
            // only resized once a whole image has decoded.
            if (data == null || data.Length < 8 || !data.AsSpan(0, 8).SequenceEqual(Signature)) return false;
            int w = 0, h = 0, bpp = 0;
            var idat = new MemoryStream();
            for (int p = 8; p + 8 <= data.Length;)
            {
                int len = (int)RBE(data, p);
                string type = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
                if (p + 12 + len > data.Length) return false;
                if (type == "IHDR")
                {
                    w = (int)RBE(data, p + 8);
                    h = (int)RBE(data, p + 12);
                    byte depth = data[p + 16], ctype = data[p + 17], interlace = data[p + 20];
                    if (depth != 8 || interlace != 0 || (ctype != 2 && ctype != 6)) return false;
                    bpp = ctype == 6 ? 4 : 3;
                }
                else if (type == "IDAT") idat.Write(data, p + 8, len);
                else if (type == "IEND") break;
                p += 12 + len;
            }
            if (bpp == 0 || w <= 0 || h <= 0) return false;
            byte[] raw;
            try
            {
                idat.Position = 0;
                using var zs = new ZLibStream(idat, CompressionMode.Decompress);
                var ms = new MemoryStream();
                zs.CopyTo(ms);
                raw = ms.ToArray();
            }
            catch (InvalidDataException) { return false; }
            int stride = w * bpp;
            if (raw.Length < (stride + 1) * h) return false;
            var prev = new byte[stride];
            var cur = new byte[stride];
            var px = new byte[w * h * 4];
            for (int row = 0; row < h; row++)
            {
                int f = raw[row * (stride + 1)];
                Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int add = f switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => Paeth(a, b, c), _ => 0 };
                    cur[i] = (byte)(cur[i] + add);
                }
                int y = h - 1 - row;
                for (int x = 0; x < w; x++)
                {
                    int d = (y * w + x) * 4;
                    Array.Copy(cur, x * bpp, px, d, bpp);
                    if (bpp == 3) px[d + 3] = 255;
                }
                (prev, cur) = (cur, prev);
            }
            tex.Resize(w, h);
            tex.px = px;
            tex.format = bpp == 3 ? TextureFormat.RGB24 : TextureFormat.RGBA32;
            return true;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
        static void BE(byte[] b, int i, uint v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static uint RBE(byte[] b, int i) => (uint)(b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]);
        static void Chunk(Stream o, string type, byte[] data)
        {
            var td = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, td, 0);
            data.CopyTo(td, 4);
            var n = new byte[4];
            BE(n, 0, (uint)data.Length);
            o.Write(n);
            o.Write(td);
            BE(n, 0, Crc(td));
            o.Write(n);
        }
        static uint Crc(byte[] d)
        {
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                crcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (var b in d) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    /// <summary>
    /// Camera.main here is the first active Camera in the scene, whatever its tag, and a new root
    /// "Main Camera" when there is none, while Unity gives the camera tagged MainCamera and null
    /// when none exists.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>The scene's first active camera; a root "Main Camera" is made when the scene has none.</summary>
        public static Camera main => (Camera)Scene.FindLive(typeof(Camera), false) ?? new GameObject("Main Camera").AddComponent<Camera>();
        public RenderTexture targetTexture { get; set; }
        /// <summary>Draws nothing: the target texture stays a blank (black) image.</summary>
        public void Render() { }
        /// <summary>
        /// The ray starts at the screen point itself and points along +z, while Unity projects the
        /// point through the camera, so the ray values differ from the engine's.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(pos, new Vector3(0, 0, 1));
        /// <summary>
        /// Returns the point unchanged, with none of the projection Unity applies.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Collider collider { get; internal set; }
    }

    public class Physics
    {
        /// <summary>The scene has no physics bodies: hits nothing.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Animator : Behaviour
    {
        internal readonly List<string> triggers = new List<string>();
        /// <summary>Plays no animation: logs the trigger and keeps it.</summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Debug.Log("Animator " + this.name + ": trigger " + name);
        }
    }

    public sealed class LineRenderer : Component
    {
        internal Vector3[] positions = new Vector3[0];
        public int numCornerVertices { get; set; }
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }
}
