namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent the text cartesian point view used to highlight point value by
	/// text.
	/// </summary>
	internal interface INumberTextPointView : ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost,
		ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IMarkerView
	{
		/// <summary>
		/// Returns the numeric text content of the point.
		/// </summary>
		INumericTextValue _getTextNumberContent();
	}
}
