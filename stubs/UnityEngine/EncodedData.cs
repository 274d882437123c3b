// Stand-in for the Unity engine: what the engine reads from downloaded or loaded bytes without
// decoding them: the size of a PNG or JPEG image, and whether bytes are an asset bundle.
using System.Text;

namespace UnityEngine
{
	internal static class EncodedData
	{
		internal static bool ImageSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			if (d == null) return false;
			// PNG: signature, then the IHDR chunk with the width and height, big-endian.
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G' && d[12] == 'I' && d[13] == 'H' && d[14] == 'D' && d[15] == 'R')
			{
				width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return width > 0 && height > 0;
			}
			// JPEG: walk the segments up to a start-of-frame marker, which holds the height and width.
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) return false;
					byte marker = d[i + 1];
					if (marker == 0xFF) { i++; continue; }
					int length = (d[i + 2] << 8) | d[i + 3];
					bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
					if (startOfFrame)
					{
						height = (d[i + 5] << 8) | d[i + 6];
						width = (d[i + 7] << 8) | d[i + 8];
						return width > 0 && height > 0;
					}
					if (length < 2) return false;
					i += 2 + length;
				}
			}
			return false;
		}

		// The signatures that the engine's asset bundle formats start with.
		internal static bool IsAssetBundle(byte[] d)
		{
			if (d == null || d.Length < 8) return false;
			string head = Encoding.ASCII.GetString(d, 0, d.Length < 12 ? d.Length : 12);
			return head.StartsWith("UnityFS") || head.StartsWith("UnityWeb") || head.StartsWith("UnityRaw") || head.StartsWith("UnityArchive");
		}
	}
}
