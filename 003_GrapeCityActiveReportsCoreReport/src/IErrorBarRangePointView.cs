namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// A represent the error bar view. 
	/// </summary>
	internal interface IErrorBarRangePointView : IErrorBarPointView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		/// <summary>
		/// Returns the shape for the plus side of the error bar.
		/// </summary>
		IShapeGeometry GetPlusArc();

		/// <summary>
		/// Returns the shape for the minus side of the error bar.
		/// </summary>
		IShapeGeometry _minus();
	}
}
