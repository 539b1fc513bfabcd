/*
 * Declares the contracts behind bar-like plots. A bar series view answers geometry queries such as
 * width, top, bottom, neck height and cluster width, and manages cluster groups through a nested
 * string-keyed store. IStackPointView is the base that the funnel, donut and base-line point views
 * extend, and it supplies domain ranges on both axes. The donut point view adds radial rendering,
 * hit testing and sector construction from center, radius, angle and width inputs.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IBarSeriesView : ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		bool _isPie();

		/// <summary>
		/// The result is nullable, so a series may yield no cluster width and callers must handle
		/// null.
		/// </summary>
		double? __getClusterWidth(ICartesianSeriesDataModel series);

		double _barWidth();

		double _barTop();

		double _barBottom();

		double _neckHeight();

		/// <summary>
		/// Takes a from and to pair and may return null instead of a width.
		/// </summary>
		double? _getWidth(double from, double to);

		bool _isRectangleBar();

		bool _isFunnel();

		/// <summary>
		/// Both cluster-group methods take the same nested store shape: an outer string key mapping
		/// to an inner store of string keys to doubles.
		/// </summary>
		void _resetClusterGroups(IValueStore<string,
			IValueStore<string, double>> clusterMapping);

		void _analysisClusterGroups(IValueStore<string,
			IValueStore<string, double>> clusterMapping);

		System.Collections.Generic.List<double?> _getStackedValueByPoint(IStackPointView point);

		IRenderer3 _getBarPointViewRender();

		IDonutShapeBuilder _getPointSpacePolicy();
	}
	internal interface IFunnelPointView : IBaseLinePointView, IStackPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable,
		IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
	{
		/// <summary>
		/// The getter and the setter below let callers read and replace the funnel's trapezoid
		/// shape.
		/// </summary>
		TrapezoidShape _getFunnelPolygon();

		void _setFunnelPolygon(TrapezoidShape value);

		void _refresh();
	}
	internal interface IStackPointView : ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost,
		ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
	{
		bool _isAlternate();

		/// <summary>
		/// refValue is optional and defaults to null, so callers may omit it.
		/// </summary>
		IScaleRange _getXDomainValues(
			double? refValue = null);

		IScaleRange _getYDomainValues();
	}
	internal interface IDonutBarPointView : IStackPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost,
		ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IArcView
	{
		IPoint _getPointCoordOnDonutShape(double start, double end);

		void _renderRadialBar(IRenderSurface ctx, IRenderState refViewport, IPoint center, double width,
			double committedRadius, double startAngle, double sweepAngle, PathFactoryDelegate context);

		/// <summary>
		/// Takes the same geometry arguments as _renderRadialBar plus the point to test, with
		/// radius and width in swapped order.
		/// </summary>
		bool _checkRadialBarContains(IPoint center, IPoint point, double committedRadius,
			double width, double startAngle, double sweepAngle, PathFactoryDelegate context);

		/// <summary>
		/// Builds a sector from start and sweep angles, the hollowCommittedRadius and
		/// committedRadius, and pointGap and pointWidth.
		/// </summary>
		ISectorShape _calculateDonutShapeInfo(double startAngle, double sweepAngle,
			double hollowCommittedRadius, double committedRadius, double pointGap,
			double pointWidth);
	}
	internal interface IBaseLinePointView : IStackPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost,
		ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
	{
		bool _isBaseLinePoint();

		/// <summary>
		/// Returns margins rather than a single number, computed against the render state passed
		/// in.
		/// </summary>
		IMargins _getStrokeWidth(IRenderState refViewport);
	}
}
