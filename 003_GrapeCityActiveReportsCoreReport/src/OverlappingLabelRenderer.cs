/*
 * Base label renderer. It runs the overlap check over the whole label list with its overlap mode,
 * then draws each label the check did not mark as overlapping, skipping labels whose chart point
 * is hidden. Subclasses change the mode, the clip or the per-label step.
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
internal class OverlappingLabelRenderer:ILabelRenderer {
protected OverlappingLabels OverlapMode;
public OverlappingLabelRenderer(OverlappingLabels a) {
OverlapMode=a;
}
public virtual void _render(IRenderSurface a,System.Collections.Generic.List<ILabelView> b,IRenderState c) {
// Must run before the loop, because the loop only reads the overlap flag that this check leaves on
// each label.
IntersectionChecker._checkOverlap(c,b,OverlapMode);
foreach(var d in b) {
{
if(!d._getOverlap())_renderDataLabelViewListItem(a,c,d);
}
}
}
protected virtual void _renderDataLabelViewListItem(IRenderSurface a,IRenderState b,ILabelView c) {
// Assumes that every label is an IPointLabelView with a point view.
if(!(c as IPointLabelView)._getPointView()._isVisible())return;
c._render(a,b);
}
}
}
