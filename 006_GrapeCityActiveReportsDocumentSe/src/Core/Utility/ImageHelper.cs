using System;
using System.IO;
using System.Text;
using GrapeCity.ActiveReports.Document.Drawing.Imaging;

namespace GrapeCity.ActiveReports.Core.Document.Utility
{
	/// <summary>
	/// Tells the file format of image bytes by their first bytes.
	/// </summary>
	public static class ImageHelper
	{
		/// <summary>
		/// Reads the first bytes at the reader's position and gives their format: PNG, JPEG, GIF, BMP, TIFF, icon,
		/// EMF, WMF or SVG; a format of an empty GUID when it is none of them.
		/// </summary>
		public static ImageFormat GetImageFormat(BinaryReader reader)
		{
			var head = reader.ReadBytes(64);
			bool Starts(params byte[] magic)
			{
				if (head.Length < magic.Length) return false;
				for (var i = 0; i < magic.Length; i++)
					if (head[i] != magic[i]) return false;
				return true;
			}
			if (Starts(0x89, 0x50, 0x4E, 0x47)) return ImageFormat.Png;
			if (Starts(0xFF, 0xD8)) return ImageFormat.Jpeg;
			if (Starts(0x47, 0x49, 0x46, 0x38)) return ImageFormat.Gif;
			if (Starts(0x42, 0x4D)) return ImageFormat.Bmp;
			if (Starts(0x49, 0x49, 0x2A, 0x00) || Starts(0x4D, 0x4D, 0x00, 0x2A)) return ImageFormat.Tiff;
			if (Starts(0x00, 0x00, 0x01, 0x00)) return ImageFormat.Icon;
			if (Starts(0x01, 0x00, 0x00, 0x00) && head.Length >= 44 && Encoding.ASCII.GetString(head, 40, 4) == " EMF") return ImageFormat.Emf;
			if (Starts(0xD7, 0xCD, 0xC6, 0x9A) || Starts(0x01, 0x00, 0x09, 0x00) || Starts(0x02, 0x00, 0x09, 0x00)) return ImageFormat.Wmf;
			var text = Encoding.UTF8.GetString(head).TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
			if (text.StartsWith("<svg", StringComparison.Ordinal) || text.StartsWith("<?xml", StringComparison.Ordinal)) return ImageFormat.Svg;
			return new ImageFormat(Guid.Empty);
		}
	}
}
