// Stand-in for Unity's Texture and Texture2D (engine not here): LoadImage keeps the image bytes and reads the PNG/JPEG size; EncodeToPNG gives them back.
namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		byte[] data;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public bool LoadImage(byte[] data)
		{
			if (data == null || !Size(data, out int w, out int h)) return false;
			this.data = data;
			width = w;
			height = h;
			return true;
		}

		/// <summary>
		/// Gives back the bytes last passed to LoadImage unchanged, so a JPEG stays JPEG, unlike
		/// Unity, which encodes the pixels as PNG.
		/// </summary>
		public byte[] EncodeToPNG() => data ?? new byte[0];

		static bool Size(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
				h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 8 < d.Length && d[i] == 0xFF; i += 2 + (d[i + 2] << 8 | d[i + 3]))
			{
				int marker = d[i + 1];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = d[i + 5] << 8 | d[i + 6];
					w = d[i + 7] << 8 | d[i + 8];
					return true;
				}
			}
			return false;
		}
	}
}
