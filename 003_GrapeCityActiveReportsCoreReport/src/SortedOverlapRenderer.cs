/*
 * Label renderer that sorts labels by ascending slice sweep before the overlap check, so labels
 * are checked and drawn in that order. It renders them with no clip rectangle. The overlap mode is
 * passed in directly rather than read from plot options.
 */
using System;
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
internal class SortedOverlapRenderer:OverlappingLabelRenderer {
public SortedOverlapRenderer(OverlappingLabels a):base(a) { }
private void _sortDataLabelViewList(System.Collections.Generic.List<ILabelView> a) {
// Sorts the caller's list in place; sweeps 30 and 90 put 30 first. Each label must be a point
// label whose point view is an IDonutBarPointView.
a.Sort((d,e)=>((d as IPointLabelView)._getPointView() as IDonutBarPointView)._getSweep()-((e as IPointLabelView)._getPointView() as IDonutBarPointView)._getSweep());
}
public override void _render(IRenderSurface a,System.Collections.Generic.List<ILabelView> b,IRenderState c) {
_sortDataLabelViewList(b);
// Clearing before rendering drops any clip left by other renderers. Clearing after keeps the state
// unclipped for whatever draws next.
c._dataLabelClipRectangle=null;
base._render(a,b,c);
c._dataLabelClipRectangle=null;
}
}
}
