namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent the text cartesian plot view.
	/// </summary>
	internal interface ITextGroupView : ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		/// <summary>
		/// Returns the cartesian group views of the text plot.
		/// </summary>
		CartesianGroupView2[] _getTextCartesianGroupViews();

		/// <summary>
		/// Returns the background rectangle of the text plot.
		/// </summary>
		IRectangle _getBackgroundRectangle();
	}
}
