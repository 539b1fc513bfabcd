using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// The style of a series drawn as a filled shape: its outline, its fill and its depth.
	/// </summary>
	internal class FillSeriesElement : LineElement
	{
		public FillSeriesElement(Line line, Backdrop fill)
			: base(line)
		{
			Fill = new FillElement(fill);
		}

		/// <summary>The fill.</summary>
		public FillElement Fill;

		/// <summary>A fill taking the place of Fill where set.</summary>
		public FillElement fpk;

		/// <summary>The depth in pixels; 0 is flat.</summary>
		public float Depth;
	}
}
