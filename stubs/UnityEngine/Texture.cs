// Stands in for Unity's Texture and Texture2D: a texture keeps its encoded bytes and reads a PNG's or JPEG's
// width and height; the pixels are blank. Encoding gives the kept bytes or a blank PNG of the texture's size
// (a destroyed texture throws, as Unity's does).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { RGB24 = 3, ETC_RGB4 = 34 }

	public sealed class Texture2D : Texture
	{
		byte[] encoded;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		internal Texture2D(Texture2D from) : this(from.width, from.height) { encoded = from.encoded; }

		// Reads the size from a PNG or JPEG header; false (and an 8x8 texture) for anything else.
		public bool LoadImage(byte[] data)
		{
			if (data != null && ImageSize(data, out int w, out int h)) { width = w; height = h; encoded = data; return true; }
			width = height = 8;
			encoded = null;
			return false;
		}

		internal static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = Be(d, 16, 4); h = Be(d, 20, 4);
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 9 < d.Length;)
			{
				if (d[i] != 0xFF) { i++; continue; }
				int marker = d[i + 1];
				if (marker == 0xFF) { i++; continue; }
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = Be(d, i + 5, 2); w = Be(d, i + 7, 2);
					return true;
				}
				i += 2 + Be(d, i + 2, 2);
			}
			return false;
		}
		static int Be(byte[] d, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | d[at + i]; return v; }

		public void ReadPixels(Rect source, int destX, int destY) { encoded = null; }
		public void Apply() { }
		public void Compress(bool highQuality) { }
		public byte[] EncodeToPNG() => destroyed ? throw new MissingReferenceException("The object of type 'Texture2D' has been destroyed but you are still trying to access it.")
			: encoded ?? BlankPng(Math.Max(width, 1), Math.Max(height, 1));
		public byte[] EncodeToJPG() => EncodeToPNG();

		// A valid PNG of that size, all white.
		internal static byte[] BlankPng(int w, int h)
		{
			var raw = new byte[(w * 3 + 1) * h];
			for (int y = 0; y < h; y++) Array.Fill(raw, (byte)255, y * (w * 3 + 1) + 1, w * 3);
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) zs.Write(raw, 0, raw.Length);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 2, 0, 0, 0 });
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Chunk(Stream s, string type, byte[] data)
		{
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			data.CopyTo(body, 4);
			Int(s, (uint)data.Length); s.Write(body); Int(s, Crc(body));
		}
		static void Int(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static uint Crc(byte[] b)
		{
			uint c = 0xFFFFFFFF;
			foreach (var x in b) { c ^= x; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
			return c ^ 0xFFFFFFFF;
		}
	}
}
