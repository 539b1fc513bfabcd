/*
 * Lays out the data labels of donut or pie points in ascending order of their slice sweep and
 * skips labels whose point is hidden. The list is sorted in place, so the caller's list keeps the
 * new order after layout.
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
internal class PieLabelLayout3<T0>: DataLabelListLayout<T0> where T0: ICartesianPlotView {
public PieLabelLayout3(T0 a):base(a) { }
public override void _layoutDataLabelViewList(IRenderSurface a,System.Collections.Generic.List<ILabelView> b,IRenderState c) {
// Compares by subtracting sweeps, so a point with sweep 30 comes before one with sweep 90. Each
// label must be a point label whose point view is an IDonutBarPointView.
b.Sort((d,e)=>((d as IPointLabelView)._getPointView() as IDonutBarPointView)._getSweep()-((e as IPointLabelView)._getPointView() as IDonutBarPointView)._getSweep());
foreach(var d in b) {
{
LayoutDataLabel(a,d,c);
}
}
}
protected override void LayoutDataLabel(IRenderSurface a,ILabelView b,IRenderState c) {
// Hidden points get no layout; the base layout runs only for visible ones.
if(!(b as IPointLabelView)._getPointView()._isVisible())return;
base.LayoutDataLabel(a,b,c);
}
}
}
