using System.Drawing;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// An opaque RGB color as the workbook stores it.
	/// </summary>
	internal struct BiffColor
	{
		public readonly byte R;
		public readonly byte G;
		public readonly byte B;

		public BiffColor(byte r, byte g, byte b)
		{
			R = r;
			G = g;
			B = b;
		}

		/// <summary>
		/// Takes 0xRRGGBB.
		/// </summary>
		public static explicit operator BiffColor(uint rgb) => new BiffColor((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);

		public static explicit operator BiffColor(Color color) => new BiffColor(color.R, color.G, color.B);

		public static explicit operator Color(BiffColor color) => Color.FromArgb(color.R, color.G, color.B);

		public static bool operator ==(BiffColor a, BiffColor b) => a.R == b.R && a.G == b.G && a.B == b.B;

		public static bool operator !=(BiffColor a, BiffColor b) => !(a == b);

		public override bool Equals(object obj) => obj is BiffColor other && other == this;

		public override int GetHashCode() => (R << 16) | (G << 8) | B;

		/// <summary>
		/// The color as "FFRRGGBB", the form the xlsx file takes.
		/// </summary>
		public string ToArgbHex() => "FF" + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
	}
}
