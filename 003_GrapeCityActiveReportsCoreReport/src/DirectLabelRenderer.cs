/*
 * Clipped label renderer that draws each label left after the overlap check, without the
 * point-visibility test that the base per-label step performs.
 */
using GrapeCity.DataVisualization.Chart.Components;
using GrapeCity.DataVisualization.Chart.Components.Variants.Data;
using GrapeCity.DataVisualization.Chart.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Common;
using GrapeCity.DataVisualization.Common.Plugin;
using GrapeCity.DataVisualization.Interactivity;

using infrastructure = GrapeCity.DataVisualization.Chart.Components.Services;
using common = GrapeCity.DataVisualization.Common;
using data = GrapeCity.DataVisualization.Data;
using utilities = GrapeCity.DataVisualization.Utilities;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
internal class DirectLabelRenderer:ClippedLabelRenderer {
public DirectLabelRenderer(ICartesianPlotView a):base(a) { }
/// <summary>
/// Unlike the base version, this does not cast the label to a point label or look at its point.
/// Labels of hidden points are therefore drawn as well.
/// </summary>
protected override void _renderDataLabelViewListItem(IRenderSurface a,IRenderState b,ILabelView c) {
c._render(a,b);
}
}
}
