/*
 * Declares the cartesian point view and the two views built around it. The point view ties a point
 * data model to its series view and tracks x position, display values, waterfall type, filtering
 * and hit trackers. The symbol point view adds symbol rendering and a settable coordinate value.
 * The series view owns point views and visits them with a visitor.
 */
using GrapeCity.DataVisualization.Chart;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICartesianPointView : IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle,
		ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
	{
		ICartesianPointDataModel _getCartesianPointDataModel();

		ICartesianSeriesView _getCartesianSeriesView();

		int _index();

		/// <summary>
		/// The x position is read and written as a plain double through this getter and _setXPos.
		/// </summary>
		double _getXPos();

		void _setXPos(double value);

		List<IOverlayView2> _overlayItemViews();

		bool _reversed();

		List<IHitTracker> _tracker();

		/// <summary>
		/// Takes raw x and y coordinates and returns a tracker container for that location.
		/// </summary>
		ITrackerContainer _queryRelatedViewModel(double x, double y);

		void _renderBackground(IRenderSurface ctx, IRenderState refViewport);

		bool _isPositive();

		ICornerRadius _getStyleBorderRadius();

		/// <summary>
		/// Writable by callers as well as readable.
		/// </summary>
		bool valueIsOutOfAxesRange { set; get; }
		bool showSymbol();

		_DataScaleFilteredType? _dataScaleFilteredType { set; get; }

		IRectangle _getOutlineRectangle();
		string _getWaterfallPointType();
		void _setWaterfallPointType(string value);
		void _resetLayout();
		/// <summary>
		/// Previous and current display values are set separately and both accept null.
		/// </summary>
		void _setPreviousDisplayValue(double? data);
		void _setDisplayValue(double? data);
		double? _value();
		double? _getXValueIndex();
		AggregateValue _getXValue();
		void _setXDimensionValue(IDimensionValue value);

		bool _isRangePointView();

		IPreviousValue _getDisplayValue();

		/// <summary>
		/// The elements are nullable, so the list can hold null entries.
		/// </summary>
		List<double?> _getYValues(bool includeAll);

		void _setFilter(bool v);
	}
	internal interface ISymbolPointView : ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle,
		ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IMarkerView, ICurvePointView, IPosition
	{
		/// <summary>
		/// Gets symbol name.
		/// </summary>
		string _getSymbolName();

		/// <summary>
		/// Symbol rendering takes both a reference rectangle and the render state.
		/// </summary>
		void _renderSymbol(IRenderSurface ctx, IRectangle refView, IRenderState refViewport);

		void _setCoordinateValue(IPoint value);

		IPoint _getCoordinateValue();
	}
	internal interface ICartesianSeriesView : ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		ICartesianSeriesDataModel _getCartesianSeriesDataModel();
		ICartesianGroupView _getCartesianGroupView();
		List<ICartesianPointView> _getCartesianPointViews();

		bool _hasSelectedPointView();

		/// <summary>
		/// The visitor context must implement IEventState, the same constraint used by the other
		/// traversal methods here.
		/// </summary>
		void _traverseCartesianPointView<TContext>(IViewVisitor<ICartesianPointView, TContext> handler, TContext ctx)
			where TContext : IEventState;

		IMarkerStyle _internalStyle();

		string valueDefinition { get; }

		System.Collections.Generic.List<ICartesianPointView> _filterPointViews();

		List<ICartesianPointView> _viewportPointViews();

		bool _canAppendPointView();

		bool _getConnectedStatus(ICartesianPointView a, ICartesianPointView b);

		string _getIdentityContent();
		int _index();
	}
}
