/*
 * Lays out and draws one rectangular bar point. ResetLayoutData converts the point's x and y
 * domain values to pixels through the axis scales and builds a rectangle, swapping the extents
 * when the axes are swapped. It then applies offsets, adds the point to the plot's visual views
 * and stores the rectangle. The outline coordinates Xs and Ys are sampled lazily from that
 * rectangle, with rounded corners when the bar options give a border radius. Drawing runs the base
 * drawing and then the series' bar renderer.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RotatedLayoutContext : BarSeriesBase<ICartesianPointDataModel>, IBaseLinePointView, IStackPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IOffsetPoint, IDataPointValue, IChartItem
    {
        /// <summary>
        /// Comes from the parent argument by cast and is null when the parent is not an
        /// IRectangleLayouter. It is used only for bars whose y minimum equals the maximum and
        /// whose height is under one pixel.
        /// </summary>
        readonly IRectangleLayouter cartesianMarkerViewFactory;
        /// <summary>
        /// Per-point offsets. When null, the pixel offset helpers use the group view's offsets
        /// instead.
        /// </summary>
        double? myXOffset, myYOffset;
        public RotatedLayoutContext(ICartesianSeriesView baseDataModel, ICartesianPointDataModel dataModel, int indexInGroup, IInterfaceQuery parent, IPointStyleBuilder model) : base(baseDataModel, dataModel, indexInGroup, model)
        {
            cartesianMarkerViewFactory = parent as IRectangleLayouter;
        }
        
        public double? xOffset
        {
            get
            {
                return myXOffset;
            }
            set
            {
                myXOffset = value;
            }
        }
        public double? yOffset
        {
            get
            {
                return myYOffset;
            }
            set
            {
                myYOffset = value;
            }
        }

        /// <summary>
        /// Hit test against the laid-out rectangle; when there is no rectangle, no point is
        /// contained.
        /// </summary>
        public override bool _contains(IPoint pt)
        {
            var r = _getRectangle();
            if (r != null)
            {
                return r.contains(pt);
            }
            return false;
        }

        /// <summary>
        /// The cast requires the plot view to be an IBarSeriesView. The bar body is rendered after
        /// the base drawing.
        /// </summary>
        public override void Draw(IRenderSurface context, IRenderState config)
        {
            base.Draw(context, config);
            (_getPlotView() as IBarSeriesView)._getBarPointViewRender()._render(this, context, config);
        }

        /// <summary>
        /// The outline is built from the current rectangle on the first request for Xs or Ys and
        /// then reused.
        /// </summary>
        public override List<double> _getXs()
        {
            if (xValues == null)
            {
                _updatePoints();
            }
            return xValues;
        }
        public override List<double> _getYs()
        {
            if (yValues == null)
            {
                _updatePoints();
            }
            return yValues;
        }

        /// <summary>
        /// Stroke width precedence, where the last match wins: the base style first. When anything
        /// in the plot area is selected, the point's selected or unselected style comes next, with
        /// the API selected style above the point's own selected style. The plot hover style
        /// applies last while the point is hovered.
        /// </summary>
        public IMargins _getStrokeWidth(IRenderState config)
        {
            var strokeWidth = _getStyleStrokeWidth();
            if (config.hasSelectionInPlotArea)
            {
                if (_isSelected())
                {
                    var selectedStyleStrokeWidth = _getSelectedStyleStrokeWidth();
                    if (selectedStyleStrokeWidth != null)
                    {
                        strokeWidth = selectedStyleStrokeWidth;
                    }
                    var selectedStyle = config.apiSelectedStyle;
                    if (selectedStyle != null && selectedStyle.strokeWidth != null)
                    {
                        strokeWidth = selectedStyle.strokeWidth;
                    }
                }
                else
                {
                    var unselectedStyleStrokeWidth = _getUnselectedStyleStrokeWidth();
                    if (unselectedStyleStrokeWidth != null)
                    {
                        strokeWidth = unselectedStyleStrokeWidth;
                    }
                }
            }
            if (_isHover())
            {
                if (GetPlotDefinition()._plotConfigOption.hoverStyle.strokeWidth != null)
                {
                    strokeWidth = GetPlotDefinition()._plotConfigOption.hoverStyle.strokeWidth;
                }
            }
            return strokeWidth;
        }

        void _updatePoints()
        {
            // The rounded-corner check uses the global bar border radius. If it yields a shape,
            // the outline comes from the border-radius helper; otherwise it comes from plain
            // rectangle sampling. Both calls pass 5.
            ICornerRadius borderRadius = GetPlotDefinition()._getDvConfigOption().bar.borderRadius;
            var value = ChartShapeBuilder._buildRectangleWithBorderRadius(_getRectangle().Left, _getRectangle().Top, _getRectangle().width, _getRectangle().height, borderRadius);
            if (value != null)
            {
                IPointSeries result = BorderRadiusHelper._createPtsFromBorderRadiusRect(
                _getRectangle().Left, _getRectangle().Top, _getRectangle().width, _getRectangle().height, borderRadius, 5);
                _setXs(result.Xs);
                _setYs(result.Ys);
            }
            else
            {
                var result = PolygonHelper.SampleRectangle(_getRectangle(), 5);
                _setXs(result.Xs);
                _setYs(result.Ys);
            }
        }
        protected override void ResetLayoutData(IRenderSurface context, IRenderState config)
        {
            base.ResetLayoutData(context, config);
            var r = this;
            var cartesianModel = GetCartesianGroupView();
            var xd = r._getXDomainValues(null);
            var yd = _getYDomainValues();
            var xAxisView = cartesianModel._xAxisView();
            var yAxisView = cartesianModel._yAxisView();
            // If any scaled bound is missing or NaN, the point is hidden instead of laid out.
            double? xMin = xAxisView._scaleModel._value(xd.MinValue);
            double? xMax = xAxisView._scaleModel._value(xd.MaxValue);
            double? yMin = yAxisView._scaleModel._value(yd.MinValue);
            double? yMax = yAxisView._scaleModel._value(yd.MaxValue);
            var defaultXMin = xd.MinValue;
            var defaultXMax = xd.MaxValue;
            if (xMin == null || xMax == null || yMin == null || yMax == null || DoubleHelper.isNaN(xMin) || DoubleHelper.isNaN(xMax) || DoubleHelper.isNaN(yMin) || DoubleHelper.isNaN(yMax))
            {
                _visible = false;
            }
            else
            {
                // The x position is the midpoint of the x domain, so bounds 2 and 4 give 3.
                if (defaultXMin != null && defaultXMax != null)
                {
                    var d1 = EnumHelpers._toNonNullNumber(xd.MinValue, 0);
                    var d2 = EnumHelpers._toNonNullNumber(xd.MaxValue, 0);
                    _setXPos(d1 + (d2 - d1) / 2);
                }
                var x = MathHelper.min(xMin, xMax);
                var width = MathHelper.max(xMin, xMax);
                // Bars are at least one pixel wide; this step sets no such minimum for the height.
                var mw = width - x;
                if (mw < 1)
                {
                    mw = 1;
                }
                var y = MathHelper.min(yMin, yMax);
                var height = MathHelper.max(yMin, yMax);
                var mh = height - y;
                // With swapped axes the x span becomes the vertical extent. For example, x 10..30
                // and y 50..80 give Rectangle(50, 10, 30, 20).
                IRectangle rectangle = IsSwappedAxes() ? new Rectangle(y, x, mh, mw) : new Rectangle(x, y, mw, mh);
                var max = yd.MaxValue;
                var min = yd.MinValue;
                // When the y bounds are equal and the bar is under one pixel tall, the rectangle
                // is handed to the layouter along with the swap flag.
                if (max == min)
                {
                    if (min != null && mh < 1)
                    {
                        rectangle = cartesianMarkerViewFactory.layout(rectangle, IsSwappedAxes());
                    }
                }
                // The x offset is a fraction of the bar width, so 0.5 on a 20 px bar shifts it by
                // 10 px. The y offset is used as pixels. The two offsets change places when the
                // axes are swapped.
                var oX = _getXPixelOffset(cartesianModel, mw);
                var oY = _getYPixelOffset(cartesianModel);
                rectangle.offset(IsSwappedAxes() ? oY : oX, IsSwappedAxes() ? oX : oY);
                // The point adds itself to the plot's visual views on every successful layout,
                // before its rectangle is stored.
                ArrayExtensions.Push<IView>(cartesianModel._getCartesianPlotView()._visualViews, this);
                _setRectangle(rectangle);
                _visible = true;
            }
        }

        public override AttachmentAgentManager _getAttachmentAgentManager()
        {
            // Each call builds a new manager holding one RotatedRectAttachment for this point.
            return new AttachmentAgentManager(new AttachmentAgent[] { new RotatedRectAttachment(this) });
        }

        /// <summary>
        /// Labels use a PieLabelClipper when the point has a data label; otherwise no label view is
        /// created.
        /// </summary>
        public override ILabelView _createDataLabelView(DataLabelOptions2 labelOption)
        {
            var dataLabel = _dataLabel();
            if (dataLabel != null)
            {
                return new PieLabelClipper(this, dataLabel, labelOption);
            }
            return null;
        }

        /// <summary>
        /// A point flagged as out of axis range is hidden if its rectangle misses the plot
        /// rectangle. That rectangle is taken from the y axis if it can measure labels, otherwise
        /// the x axis, otherwise the plot view.
        /// </summary>
        public override bool _isVisible()
        {
            if (valueIsOutOfAxesRange)
            {
                var r = _getRectangle();
                IRectangle extraRect = null;
                var cartesianGroupView = GetCartesianGroupView();
                var xAxisView = cartesianGroupView._xAxisView();
                var yAxisView = cartesianGroupView._yAxisView();
                if (yAxisView is IAxisLabelMeasure)
                {
                    extraRect = ((IAxisLabelMeasure)yAxisView)._plotRect();
                }
                else if (xAxisView is IAxisLabelMeasure)
                {
                    extraRect = ((IAxisLabelMeasure)xAxisView)._plotRect();
                }
                else
                {
                    extraRect = GetCartesianPlotView()._rectangle();
                }
                if (!r.intersectsWith(extraRect))
                {
                    return false;
                }
            }
            return base._isVisible();
        }

        /// <summary>
        /// A missing or NaN offset, after falling back from the point to the group, counts as 0.
        /// </summary>
        double _getXPixelOffset(ICartesianGroupView cartesianModel, double barWidth)
        {
            var offsetX = xOffset == null ? cartesianModel._getXOffset() : xOffset;
            if (offsetX == null || DoubleHelper.isNaN(offsetX))
            {
                offsetX = 0;
            }
            return (double)offsetX * barWidth;
        }
        double _getYPixelOffset(ICartesianGroupView cartesianModel)
        {
            var offsetY = yOffset == null ? cartesianModel._getYOffset() : yOffset;
            if (offsetY == null || DoubleHelper.isNaN(offsetY))
            {
                offsetY = 0;
            }
            return (double)offsetY;
        }
        /// <summary>
        /// The background shape is built once and reused on later calls.
        /// </summary>
        public override IShape _backgroundShape()
        {
            if (backgroundShapeValue == null)
            {
                backgroundShapeValue = BuildRectangleShape();
            }
            return backgroundShapeValue;
        }
    }
}
