/*
 * Draws a cartesian plot's data labels clipped to the region spanned by its two axes. The overlap
 * mode comes from the plot's data label options. Each render call sets a clip rectangle on the
 * render state, lets the base renderer hide overlapping labels and draw the rest, then clears the
 * clip.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart.Components;
using GrapeCity.DataVisualization.Chart.Components.Variants.Data;
using GrapeCity.DataVisualization.Chart.Drawing;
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
internal class ClippedLabelRenderer:OverlappingLabelRenderer {
protected ICartesianPlotView Series;
public ClippedLabelRenderer(ICartesianPlotView a):base(a._dataPointDataLabelOption().overlappingLabels) {
Series=a;
}
public override void _render(IRenderSurface a,System.Collections.Generic.List<ILabelView> b,IRenderState c) {
IRectangle d=null;
var e=Series;
var f=e._horizontalAxisView();
var g=e._verticalAxisView();
// Without both axes the clip stays null, so labels render unclipped. Example: a horizontal axis at
// Left 40 with width 300 and a vertical axis at Top 10 with height 200 give the clip (40, 10, 300,
// 200).
if(f!=null&&g!=null) {
d=new Rectangle(f._rectangle().Left,g._rectangle().Top,f._rectangle().width,g._rectangle().height);
}
c._dataLabelClipRectangle=d;
base._render(a,b,c);
// Reset so that later drawing with the same render state is not clipped to this plot.
c._dataLabelClipRectangle=null;
}
}
}
