namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Values come from position, so inserting a member renumbers every member after it.
	/// </summary>
	public enum ChartType
	{
		Area,
		Area3D,
		Bar2D,
		Bar3D,
		Bezier,
		BezierXY,
		BezierXY3D,
		Bezier3D,
		Bubble,
		BubbleXY,
		Candle,
		ClusteredBar,
		Doughnut,
		Doughnut3D,
		Funnel,
		Funnel3D,
		Gantt,
		Gantt3D,
		HiLo,
		HiLoOpenClose,
		HorizontalBar,
		HorizontalBar3D,
		Kagi,
		Kagi3D,
		Line,
		Line3D,
		LineXY,
		LineXY3D,
		PlotXY,
		PointAndFigure,
		Pyramid,
		Pyramid3D,
		Renko,
		Renko3D,
		Scatter,
		StackedArea,
		StackedArea3D,
		StackedBar,
		StackedBar3D,
		StackedArea100Pct,
		StackedArea3D100Pct,
		StackedBar100Pct,
		StackedBar3D100Pct,
		ThreeLineBreak,
		ThreeLineBreak3D
	}
}
