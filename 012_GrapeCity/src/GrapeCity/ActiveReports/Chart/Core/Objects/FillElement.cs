using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// The fill of a series element.
	/// </summary>
	internal sealed class FillElement
	{
		public FillElement(Backdrop backdrop)
		{
			Backdrop = backdrop;
		}

		/// <summary>The backdrop filled with.</summary>
		public Backdrop Backdrop;
	}
}
