using System.Drawing;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Fills with an 8x8 pattern: ForeColor where the pattern is set, BackColor in the gaps.
	/// </summary>
	public class HatchBrush : Brush
	{
		public HatchBrush(HatchStyle hatchStyle)
		{
			HatchStyle = hatchStyle;
		}

		public HatchStyle HatchStyle { get; set; }

		public Color ForeColor { get; set; } = Color.Black;

		public Color BackColor { get; set; } = Color.Transparent;

		public override bool Visible => ForeColor.A != 0 || BackColor.A != 0;

		/// <summary>
		/// True where the pattern cell (x mod 8, y mod 8) takes ForeColor.
		/// </summary>
		internal bool IsSet(int x, int y)
		{
			x &= 7;
			y &= 7;
			switch (HatchStyle)
			{
				case HatchStyle.Horizontal: return y == 0;
				case HatchStyle.Vertical: return x == 0;
				case HatchStyle.ForwardDiagonal: return x == y;
				case HatchStyle.BackwardDiagonal: return x + y == 7;
				case HatchStyle.Cross: return x == 0 || y == 0;
				case HatchStyle.DiagonalCross: return x == y || x + y == 7;
				default:
					if (!HatchStyle.ToString().StartsWith("Percent"))
						return GdiPattern(HatchStyle)[y * 8 + x];
					// PercentNN: NN of every 100 cells are set, spread by an ordered 8x8 threshold.
					int percent = int.Parse(HatchStyle.ToString().Substring("Percent".Length));
					return Threshold[y * 8 + x] * 100 < percent * 64;
			}
		}

		private static readonly System.Collections.Generic.Dictionary<HatchStyle, bool[]> GdiPatterns = new System.Collections.Generic.Dictionary<HatchStyle, bool[]>();

		/// <summary>
		/// The cells of a pattern that System.Drawing (GDI+, libgdiplus under Mono) holds under the same name, read from
		/// an 8x8 bitmap it fills.
		/// </summary>
		private static bool[] GdiPattern(HatchStyle style)
		{
			lock (GdiPatterns)
			{
				if (GdiPatterns.TryGetValue(style, out var cells))
					return cells;
				cells = new bool[64];
				var gdiStyle = (System.Drawing.Drawing2D.HatchStyle)System.Enum.Parse(typeof(System.Drawing.Drawing2D.HatchStyle), style.ToString());
				using (var bitmap = new Bitmap(8, 8))
				using (var graphics = Graphics.FromImage(bitmap))
				using (var brush = new System.Drawing.Drawing2D.HatchBrush(gdiStyle, Color.Black, Color.White))
				{
					graphics.FillRectangle(brush, 0, 0, 8, 8);
					for (int i = 0; i < 64; i++)
						cells[i] = bitmap.GetPixel(i % 8, i / 8).R < 128;
				}
				return GdiPatterns[style] = cells;
			}
		}

		// Bayer ordering of the 64 cells, so that any share of them is spread evenly.
		private static readonly byte[] Threshold =
		{
			0, 32, 8, 40, 2, 34, 10, 42, 48, 16, 56, 24, 50, 18, 58, 26,
			12, 44, 4, 36, 14, 46, 6, 38, 60, 28, 52, 20, 62, 30, 54, 22,
			3, 35, 11, 43, 1, 33, 9, 41, 51, 19, 59, 27, 49, 17, 57, 25,
			15, 47, 7, 39, 13, 45, 5, 37, 63, 31, 55, 23, 61, 29, 53, 21
		};
	}
}
