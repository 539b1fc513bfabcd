/*
 * Names the chart types the wizard can offer, one member per type. ChartTypeDesc.GetHashCode
 * returns a member's number, which comes from its place in this list, so adding or reordering
 * members changes those numbers.
 */
namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>The chart types the wizard offers; ChartTypeInfo maps each to a report ChartType.</summary>
	internal enum WizardChartType
	{
		Bar, BarFlat, HorizontalBar2D, HorizontalBar3D, ClusteredBar, StackedBar, StackedBar100, StackedBarFlat,
		StackedBar100Flat, BarCylinder, BarPyramid, Area, AreaFlat, StackedArea, StackedArea100, StackedAreaFlat,
		StackedArea100Flat, Line, LineFlat, LineXY, BezierFlat, Bezier, BezierFlatXY, Bubble, BubbleXY, Scatter,
		PlotXY, Doughnut, DoughnutFlat, Pie, Ring, Pyramid, PyramidFlat, Funnel, FunnelFlat, CandleStick, HiLo,
		HiLoOpenClose, HiLoOpen, HiLoClose, Gantt, GanttFlat, Renko, RenkoFlat, Kagi, KagiFlat, ThreeLineBreak,
		ThreeLineBreakFlat, PointAndFigure
	}
}
