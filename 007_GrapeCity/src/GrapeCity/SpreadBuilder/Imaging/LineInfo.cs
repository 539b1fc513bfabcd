using System.Drawing;

namespace GrapeCity.SpreadBuilder.Imaging
{
	/// <summary>
	/// A line drawn on a sheet: its two anchor cells with offsets (1/1024 of a column, 1/256 of
	/// a row), weight in points, style, color and arrow heads.
	/// </summary>
	public class LineInfo
	{
		public int ColumnLeft;
		public short dxL;
		public int RowTop;
		public short dyT;
		public int ColumnRight;
		public short dxR;
		public int RowBottom;
		public short dyB;
		/// <summary>
		/// Quadrant in which the line starts (0 top-left to bottom-right, 1 bottom-left to top-right...).
		/// </summary>
		public int iQu;
		public int Weight;
		public LineStyles Style;
		public Color Color = Color.Black;
		public bool fAuto;
		public SBFloatingMoveType MoveType;
		public LineArrowHeadStyles StartAHStyle;
		public LineArrowHeadStyles EndAHStyle;
		/// <summary>
		/// Arrow head widths and lengths: 0 small, 1 medium, 2 large.
		/// </summary>
		public int StartAHWidth;
		public int EndAHWidth;
		public int StartAHLength;
		public int EndAHLength;
	}
}
