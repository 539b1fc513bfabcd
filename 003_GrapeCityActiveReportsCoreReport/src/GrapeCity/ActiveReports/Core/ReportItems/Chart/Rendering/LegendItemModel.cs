/*
 * Immutable pair of a legend item's title and visibility, created by LegendModel from the layout's
 * legend items.
 */
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering
{
	public struct LegendItemModel
	{
		internal LegendItemModel(string title, bool visible)
		{
			Title = title;
			Visibile = visible;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string Title { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Visibile { get; }
	}
}
