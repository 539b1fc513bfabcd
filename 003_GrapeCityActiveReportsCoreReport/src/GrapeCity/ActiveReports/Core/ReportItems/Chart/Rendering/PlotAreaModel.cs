/*
 * Wraps one laid-out plot area: its bounds taken from its first shape, one LegendModel per legend
 * and one PlotModel per plot.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class PlotAreaModel
	{
		internal PlotAreaModel(IPlotAreaModel plotArea)
		{
			var shape = (PlotAreaView)plotArea;
			// With no shapes, FirstOrDefault gives null, which GetShapeBounds turns into an empty
			// rectangle.
			Bounds = ChartModel.GetShapeBounds(shape.shapes.FirstOrDefault());
			Legends = plotArea.legends.Select(l => new LegendModel(l)).ToList();
			// Only the first plots pane is read, and First needs at least one to exist.
			Plots = plotArea.plotsPanes.First().plots.Select(l => new PlotModel(l)).ToList();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF Bounds { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public IEnumerable<LegendModel> Legends { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public IEnumerable<PlotModel> Plots { get; }
	}
}
