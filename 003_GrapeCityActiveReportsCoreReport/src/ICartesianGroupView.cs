/*
 * Declares the two main cartesian view levels. A group view owns series views, the group data
 * model and axis views, and lays out into an assigned rectangle. A plot view walks its group
 * views, exposes axis, offset, padding and radial geometry settings, and owns the clipping region
 * and point layouter. Both levels traverse through IViewVisitor with a context constrained to
 * IEventState, and IIndexHolder is one such context.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICartesianGroupView : IView, IInterfaceQuery
	{
		ICartesianGroupDataModel _getCartesianGroupDataModel();
		ICartesianPlotView _getCartesianPlotView();
		int _getCartesianSeriesViewCount();
		void _traverseCartesianSeriesView<TContext>(IViewVisitor<ICartesianSeriesView, TContext> handler, TContext ctx)
			where TContext : IEventState;
		bool _hasSelectedPointView();
		System.Collections.Generic.List<ICartesianSeriesView> _getCartesianSeriesViews();
		IPoint _getDataPointAxisValue(double? xRelativeAxisValue, double? yRelativeAxisValue);
		/// <summary>
		/// Layout receives the render surface, the rectangle assigned to this group and the render
		/// state together.
		/// </summary>
		void _layout(IRenderSurface ctx, IRectangle regionAssignment, IRenderState refViewport);
		double? _getXOffset();
		double? _getYOffset();
		bool _reversed();
		double CenterX();
		double CenterY();
		bool _isPercentage();
		bool _isStack();

		/// <summary>
		/// 水平轴;
		/// </summary>
		IAxisView _xAxisView();

		/// <summary>
		/// 垂直轴;
		/// </summary>
		IAxisView _yAxisView();

		void _attachCoordinateSystem(
			System.Collections.Generic.List<IAxis2> axes);

		/// <summary>
		/// The two scale getters differ in result type: y returns an ItemView, x a nullable double.
		/// </summary>
		ItemView _getYScaleValue(ICartesianPointView point);
		double? _getXScaleValue(ICartesianPointView point);

		void _initAxis();

		/// <summary>
		/// All four bounds are nullable, so any of them may be passed as null.
		/// </summary>
		void _clippingPointViews(double? minV, double? maxV, double? minG, double? maxG);

		IAxisView _horizontalAxisView();

		IAxisView _verticalAxisView();
	}
	/// <summary>
	/// 绘图区 : 区分 直角坐标系 - 柱状、条形、折线 | 扇形 - 饼图、圆环;
	/// </summary>
	internal interface ICartesianPlotView : IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		System.Collections.Generic.List<IView> _visualViews { get; }

		ICartesianPlotDefinition _getCartesianPlotDefinition();

		ICartesianPlotDataModel _getCartesianPlotDataModel();

		bool _isSwapedAxes();
		void _traverseCartesianGroupView<TContext>(IViewVisitor<ICartesianGroupView, TContext> handler, TContext ctx)
			where TContext : IEventState;

		System.Collections.Generic.List<ICartesianPointView> _getCartesianPointViews();

		double? _getXOffset();

		double? _getYOffset();

		double _xMinPadding();

		double _xMaxPadding();

		bool _reversed();

		double? _minDistanceInDimensionValues();

		double _getBaseLineValue();

		double _xAxisDirection(double xIndex);

		/// <summary>
		/// The optional min defaults to null here and in _yPositive.
		/// </summary>
		double _yAxisDirection(double? min = null);

		bool _yPositive(double? min = null);

		System.Collections.Generic.List<RotatedShape> _getLayoutShapes();

		/// <summary>
		/// Nulls and NaNs are configured separately, each with its own ShowNulls setting.
		/// </summary>
		ShowNulls _showNulls();

		ShowNulls _showNaNs();

		double _innerRadius();

		double _sweep();

		double _startAngle();

		IPoint _getCenter();

		void _setCenter(IPoint c);

		double _cx();
		double _cy();

		void _initAxis();

		void _initAxisScale(IRenderSurface ctx);

		IRegion _getClippingRegion();

		IRectangle _getOutlineRectangle();

		bool _isPercentage();
		bool _isStack();

		IFormatter _stringFormatting();

		bool showSymbol();

		IAxisView _xAxisView();

		IAxisView _yAxisView();

		IAxisView _horizontalAxisView();

		IAxisView _verticalAxisView();

		ICartesianCoordinateSystem _cartesianCoordinateSystemView();

		/// <summary>
		/// Typed only as IInterfaceQuery, so callers reach the layouter's own API through
		/// queryInterface with a string name.
		/// </summary>
		IInterfaceQuery _pointViewLayouter { get; }
	}
	/// <summary>
	/// A traversal context carrying a settable integer index, usable wherever an IEventState
	/// context is required.
	/// </summary>
	internal interface IIndexHolder : IEventState
	{
		int Index { set; get; }
	}
}
