/*
 * Clipped label renderer that supplies an overlap mode when the plot's options leave it unset.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Components;
using GrapeCity.DataVisualization.Chart.Components.Variants.Data;
using GrapeCity.DataVisualization.Chart.Drawing;
using GrapeCity.DataVisualization.Chart.Enums;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Common;
using GrapeCity.DataVisualization.Common.Plugin;
using GrapeCity.DataVisualization.Interactivity;

using System.Collections.Generic;
using infrastructure = GrapeCity.DataVisualization.Chart.Components.Services;
using common = GrapeCity.DataVisualization.Common;
using data = GrapeCity.DataVisualization.Data;
using utilities = GrapeCity.DataVisualization.Utilities;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
internal class DefaultOverlapRenderer : ClippedLabelRenderer {
public DefaultOverlapRenderer(ICartesianPlotView a):base(a) {}
public override void _render(IRenderSurface a,System.Collections.Generic.List<ILabelView> b,IRenderState c) {
// When the mode is the enum's default value, it is replaced with the value 1 before rendering. The
// field keeps the new value, so later calls on this instance reuse it and never see the default
// again.
if(OverlapMode==default)OverlapMode=(OverlappingLabels)1;
base._render(a,b,c);
}
}
}
