using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// The style of a series drawn as a smoothed curve.
	/// </summary>
	internal sealed class CurveElement : FillSeriesElement
	{
		public CurveElement(Line line, Backdrop fill)
			: base(line, fill)
		{
		}

		/// <summary>The tension of the curve.</summary>
		public float Tension = 0.5f;
	}
}
