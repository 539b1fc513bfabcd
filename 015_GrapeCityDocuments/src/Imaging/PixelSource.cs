using GrapeCity.Documents.Drawing;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// The colour a hatch brush gives each bitmap pixel; the pattern is anchored at the bitmap's
	/// origin, so neighbouring fills line up.
	/// </summary>
	internal sealed class PixelSource
	{
		private readonly HatchBrush brush;
		private readonly uint fore, back;

		internal PixelSource(HatchBrush brush)
		{
			this.brush = brush;
			fore = (uint)brush.ForeColor.ToArgb();
			back = (uint)brush.BackColor.ToArgb();
		}

		internal uint ColorAt(int x, int y) => brush.IsSet(x, y) ? fore : back;
	}
}
