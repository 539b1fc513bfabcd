/*
 * Holds a picture's bytes and blip type, together with its anchor, line, fill, crop and display
 * settings. GetCRC gives an MD5 digest of the bytes, and CrcMapper.AreEqual compares two such
 * digests so that equal pictures can be matched.
 */
using System.Security.Cryptography;
using GrapeCity.SpreadBuilder.Imaging;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// A picture placed on a sheet.
	/// </summary>
	internal class ImageObject
	{
		public ImageObject(byte[] data, MSOBLIPTYPE blipType)
		{
			Data = data;
			BlipType = blipType;
		}

		public byte[] Data { get; }
		public MSOBLIPTYPE BlipType { get; }
		public AnchorType AnchorType { get; set; }
		public ObjectAnchor head;
		public ObjectTail tail;
		public ushort linecolorindex;
		public ushort backcolorindex;
		public string m_hyperlink;
		public BiffColor biff8linecolor;
		public BiffColor biff8backcolor;
		public byte biff8lineweight;
		public byte biff8linestyle;
		public int displayWidth;
		public int displayHeight;
		public float cropX1Guide, cropY1Guide, cropX2Guide, cropY2Guide;
		public float lineWidthGuide;
		public int topOffset;
		public int leftOffset;

		/// <summary>
		/// Filled on the first GetCRC call and reused after that; Data has no setter, so every call
		/// hashes the same array.
		/// </summary>
		byte[] _crc;

		/// <summary>
		/// A digest of the picture data, equal for equal pictures.
		/// </summary>
		public byte[] GetCRC()
		{
			if (_crc == null)
				using (var md5 = MD5.Create())
					_crc = md5.ComputeHash(Data);
			return _crc;
		}
	}
}
