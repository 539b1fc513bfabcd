/*
 * Models one rectangle-shaped point of a rankflow series, and every geometric behaviour comes from
 * a rectangle assigned through _setRectangle. The centre (location) is computed lazily and cached
 * until ResetLayoutData clears it. Visibility, hit testing, the shape and the drawn box are all
 * read from that same rectangle. The text options and the point style are each built on first
 * access and then reused. Data labels and measuring go to a rank text view only when the plot's
 * label option is a RankflowPlotConfig.
 */
using GrapeCity.DataVisualization.Services;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization;
using System.Collections.Generic;
using System;
using System.Numerics; namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class RectangleElement2 : SymbolPointBase<IRankflowSeriesView, IParallelPointDataModel>, IRankflowNode, IParallelPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, ICurvePointView, IPosition, IRectangleView, IMeasurable
	{
		public RectangleElement2(IRankflowSeriesView seriesView, ICategoryValue categoryValue, IParallelPointDataModel pointData, IPointStyleBuilder styleBuilder)
			: base(seriesView, categoryValue, pointData, styleBuilder)
		{
			// The locator is fetched once per element and is then used each time
			// CreateAdornerLocations rebuilds positions.
			_adornerLocator = DefaultAdornerBuilder._getDefaultBuilderCallback();
		}

		private readonly AdornerLocator _adornerLocator;
		private ILabelBase _text;
		private IRectangle _rectangle;
		private IStyle2 _style;
		private IPoint _location;

		protected override System.Collections.Generic.List<IPoint> CreateAdornerLocations()
		{
			return _adornerLocator._buildAdornerLocations(this);
		}

		public override IPoint _getLocation()
		{
			// The cached centre is returned as is; only ResetLayoutData clears it.
			if (_location != null) return _location;
			var rectangle = _getRectangle();
			if (rectangle == null) return null;
			// The ReadOnlyRect sentinel yields null without caching, so a later call tries again.
			if (!(rectangle == Rectangle.ReadOnlyRect))
			{
				var center = rectangle.center;
				_location = center;
				return center;
			}
			else
			{
				return null;
			}
		}

		public override bool contains(IPoint point)
		{
			// This relies on _setRectangle having assigned a rectangle first.
			return _getRectangle().contains(point);
		}

		public override ILabelView _createDataLabelView(DataLabelOptions2 options)
		{
			var label = _dataLabel();
			if (label != null)
			{
				// A RankTextView is used only when a label exists and the options are a
				// RankflowPlotConfig; every other case goes to the base view.
				if (options is RankflowPlotConfig)
				{
					return new RankTextView(this, label, (RankflowPlotConfig)options);
				}
			}

			return base._createDataLabelView(options);
		}

		public override ILabelBase Text
		{
			get
			{
				// The text options are cloned on first read, so later changes to the plot's option
				// do not reach this element.
				if (_text == null)
				{
					var labelOption = _getPlotView()._dataPointDataLabelOption();
					if ((labelOption is RankflowPlotConfig))
					{
						_text = RankflowOptionCloner._rankflowPlotConfigTextOptionCloneMarker._cloneOf((RankflowPlotConfig)labelOption);
					}
					else
					{
						_text = _getPlotView()._textDefinition()._getDataLabelOptionCloneMarker()._cloneOf(_getPlotView()._dataPointDataLabelOption());
					}
				}

				return _text;
			}
		}

		public override bool _isVisible()
		{
			var rectangle = _getRectangle();
			if (rectangle != null)
			{
				// A rectangle with zero or negative width or height hides the point, whatever the
				// base says; with no rectangle, the base decides.
				if ((rectangle.width <= 0 || rectangle.height <= 0))
				{
					return false;
				}
			}

			return base._isVisible();
		}

		protected override void ResetLayoutData(IRenderSurface surface, IRenderState state)
		{
			base.ResetLayoutData(surface, state);
			// Clearing the cached centre makes the next _getLocation derive it from the current
			// rectangle.
			_location = null;
		}

		protected override void RenderContent(IRenderSurface surface, IRenderState state)
		{
			IStyle2 style;
			surface.beginTransform();
			StyleBuilder._clearStyle(surface);

			style = _calculateStyle(state);

			StyleBuilder._applyStyle(surface, style);

			ApplyExternalStyle(surface);

			// Drawing is skipped when the fill is transparent and there is no positive stroke
			// width.
			if (!ColorUtilities._isTransparent(surface.fill) || (surface.strokeWidth != null && surface.strokeWidth > ChartDataLoader.GetDoubleValue(0)))
			{
				var rectangle = _getRectangle();
				var strokeWidth = EnumHelpers._toNonNullNumber(surface.strokeWidth, ChartDataLoader.GetDoubleValue(0));
				// Width and height are each reduced by the full stroke width; for example, a 100
				// by 40 rectangle with stroke 2 is drawn 98 by 38.
				surface.drawRect(rectangle.Left + strokeWidth / ChartDataLoader.GetDoubleValue(16), rectangle.Top + strokeWidth / ChartDataLoader.GetDoubleValue(16), rectangle.width - strokeWidth, rectangle.height - strokeWidth, null, null);
			}
			surface.restoreTransform();
		}

		public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
		{
			// Only queries for this element's own z-level can hit it.
			if (_zLevel != zLevel)
			{
				return null;
			}

			if (contains(point))
			{
				var layoutListView = _pointLayoutListView();
				// A hit in the point's layout list view takes priority over the element itself.
				PlotElementInfo hit = layoutListView == null ? null : layoutListView._hitTest(point, zLevel, filter);
				if (hit != null)
				{
					return hit;
				}

				hit = new PlotElementInfo(point, this, this, (ElementType)ChartDataLoader.GetIntValue(19), null);
				if (filter != null)
				{
					// When the filter rejects the hit, the result is null with no fallback.
					if (filter != null && !filter.predicate((hit))) return null;
				}

				return hit;
			}
			else
			{
				return null;
			}
		}

		public IMeasureInfo _measure(IRenderSurface surface, ISize size)
		{
			var labelView = _dataLabelView(null);
			// Without a rankflow text view there is no measurement, so null is returned.
			if (labelView is IRankflowTextView)
			{
				return ((IRankflowTextView)labelView)._measure(surface, size);
			}

			return null;
		}

		public override IShape _shape()
		{
			// The shape is axis-aligned: it is centred on the rectangle and has zero rotation.
			return new RotatedShape(this._getRectangle().center.X, this._getRectangle().center.Y, this._getRectangle().width, this._getRectangle().height, ChartDataLoader.GetDoubleValue(0));
		}

		public IRectangle _getRectangle()
		{
			return _rectangle;
		}

		public void _setRectangle(IRectangle rectangle)
		{
			_rectangle = rectangle;
			// Adorner positions depend on the rectangle, so they are rebuilt when it changes.
			ResetAdornerLocations();
		}

		public IStyle2 _getStyle()
		{
			if (_style == null)
			{
				// The empty style is built once and then filled from the element's internal
				// data-point style.
				_style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
				ChartOptionConverter._applyDataPointStyleOption(_style, _internalStyle());
			}

			return _style;
		}

		public System.Nullable<double> _getX()
		{
			// X and Y are null while no location can be derived.
			var location = this._getLocation();
			if (location == null)
			{
				return null;
			}

			return new System.Nullable<double>(location.X);
		}

		public System.Nullable<double> _getY()
		{
			var location = this._getLocation();
			if (location == null)
			{
				return null;
			}

			return new System.Nullable<double>(location.Y);
		}
	}
}
