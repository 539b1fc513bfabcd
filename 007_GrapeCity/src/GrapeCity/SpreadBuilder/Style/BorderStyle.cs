using System.Drawing;

namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// The four sides and the diagonal of a cell border, each a line style and a color.
	/// </summary>
	internal class BorderStyle
	{
		public BorderLineStyle Left, Right, Top, Bottom, Diagonal;
		public Color LeftColor, RightColor, TopColor, BottomColor, DiagonalColor;
		public BorderDiagonalStyles DiagonalType;

		(BorderLineStyle, BorderLineStyle, BorderLineStyle, BorderLineStyle, BorderLineStyle, BorderDiagonalStyles, (int, int, int, int, int)) Key =>
			(Left, Right, Top, Bottom, Diagonal, DiagonalType, (LeftColor.ToArgb(), RightColor.ToArgb(), TopColor.ToArgb(), BottomColor.ToArgb(), DiagonalColor.ToArgb()));

		public override bool Equals(object obj) => obj is BorderStyle other && other.Key.Equals(Key);

		public override int GetHashCode() => Key.GetHashCode();
	}
}
