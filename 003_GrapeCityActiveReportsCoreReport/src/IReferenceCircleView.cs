namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Reference line drawn as a circle in a radial system.
	/// </summary>
	internal interface IReferenceCircleView : IReferenceLineView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		/// <summary>
		/// Gets radius of the reference line at the current intermediate state.
		/// </summary>
		double _getRadius();

		ICartesianGroupView _getCartesianGroupView();
	}
}
