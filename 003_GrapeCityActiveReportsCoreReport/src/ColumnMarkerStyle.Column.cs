/*
 * Draws and hit-tests a cartesian point as a symbol fitted into its rectangle. The symbol
 * definition is resolved from the plot's shape encoding and the point's style or legend shapes.
 * Rendering goes through the column marker element collection, and `_renderSymbol` stores the
 * created symbol so that later `_contains` calls test its real outline. Outline coordinates, the
 * style and the coordinate value are computed lazily and cached in fields.
 */
#nullable enable
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class SymbolDataPointView : CartesianPointViewBase<ICartesianSeriesView, ICartesianPointDataModel>, ISymbolPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IMarkerView, ICurvePointView, IPosition, IDrawable
    {
        /// <summary>
        /// Holds the rendered parts of this point: it is flushed in `RenderContent`, bounds hit
        /// tests in `_hitTest`, and is exposed through `queryInterface`.
        /// </summary>
        private readonly ElementCollection columnMarkerPackable;
        private ISymbolDefinition symbolDefinition;
        /// <summary>
        /// Stays null until `_renderSymbol` runs; until then `_contains` falls back to the point's
        /// rectangle.
        /// </summary>
        private ISymbol symbol;
        private readonly string shape;
        private IPoint _coordinateValue;
        private IStyle2 _style;

        public string _getDefaultShape()
        {
            return shape;
        }

        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == ServiceName.ServiceName_ColumnMarkerView)
                return columnMarkerPackable;
            return base.queryInterface(name);
        }

        /// <summary>
        /// Width is an aggregate of the shape-encoded field only when the shape encoding is a
        /// `DataFieldBinding`; otherwise null is passed on. The resolver policy receives the plot's
        /// provider list along with the style shape, legend shape and default shape.
        /// </summary>
        ISymbolDefinition GetSymbolDefinition()
        {
            AggregateValue? width = null;
            var columnDefinition = this.GetCartesianPlotView()._getCartesianPlotDefinition();
            var shapeEncoding = columnDefinition._encodingsDefinition._getShapeEncodingDefinition();
            if (shapeEncoding is DataFieldBinding encodingDefinition)
            {
                width = _getAggregateValue(encodingDefinition._getFieldDefinition()._dataField, encodingDefinition._aggregate);
            }

            var fittedShape = _getStyleSymbolShape();
            var fittedLegendShape = _getLegendShape();
            var defaultShape = _getDefaultShape();
            return SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy().getSymbolDefinition(columnDefinition._getSymbolDefinitionProviderList(), width, fittedShape, fittedLegendShape, defaultShape);
        }

        /// <summary>
        /// X and Y outlines are computed together on the first call to either getter, so a single
        /// sampling fills both caches.
        /// </summary>
        public override List<Double> _getXs()
        {
            if (xValues == null)
            {
                CalcXsAndYs();
            }
            return xValues;
        }

        public override List<Double> _getYs()
        {
            if (yValues == null)
            {
                CalcXsAndYs();
            }
            return yValues;
        }

        private void CalcXsAndYs()
        {
            // Turns the point's rectangle into polygon coordinates, sampled with a loader-supplied
            // value.
            var points = PolygonHelper.SampleRectangle(this._getRectangle(), ChartDataLoader.GetDoubleValue(37));
            _setXs(points.Xs);
            _setYs(points.Ys);
        }

        public void Draw(IRenderSurface context, IRenderState parentStyle)
        {
            // Hidden symbols draw nothing. `_getBoundingRectangle` also shrinks them to a
            // zero-size box.
            if (!this.showSymbol())
                return;
            this._renderSymbol(context, RectangleUtil._scaleRectangle(this._getRectangle(), this._scale), parentStyle);
        }

        /// <summary>
        /// The definition is cached only while the point has no internal style; with an internal
        /// style it is resolved again on every call, so style changes take effect.
        /// </summary>
        public ISymbolDefinition _symbolDefinition()
        {
            if (symbolDefinition == null || _internalStyle() != null)
                symbolDefinition = GetSymbolDefinition();
            return symbolDefinition;
        }

        public ISymbol _symbol()
        {
            return symbol;
        }

        public void _renderSymbol(IRenderSurface context, IRectangle rectangle, IRenderState parentStyle)
        {
            // The transform opened here is closed by `restoreTransform` inside
            // `RenderComposition`, so the two calls stay paired.
            context.beginTransform();
            IRectangle transformedRectangle;
            IStyle2 currentStyle;
            // Centres a square with the shorter side inside the rectangle. For example, width 10
            // and height 4 shifts Left by (10 - 4) / 2 = 3 and gives a 4x4 square.
            IRectangle FitToSquare(IRectangle a)
            {
                var result = a.clone();
                var minSquareLength = a.width < a.height ? a.width : a.height;

                if (a.width > a.height)
                    result.Left = a.Left + (a.width - a.height) / 2.0;
                if (a.height > a.width)
                    result.Top = a.Top + (a.height - a.width) / 2.0;

                result.height = minSquareLength;
                result.width = minSquareLength;

                return result;
            }
            IStyle2 CalculateStyle(IRenderState parentItem)
            {
                var dvstyle = _calculateStyle(parentItem);
                ApplyExternalStyle(dvstyle);
                return dvstyle;
            }
            void RenderComposition(IRenderSurface ctx, IRenderState parent)
            {
                transformedRectangle = FitToSquare(rectangle);
                currentStyle = CalculateStyle(parent);
                StyleBuilder._clearStyle(ctx);

                // Replaces the stored symbol on every render, so `_contains` always tests the most
                // recently drawn shape.
                this.symbol = this._symbolDefinition().createSymbol(transformedRectangle, currentStyle, null, default);
                this.symbol.render(ctx, parent);
                ctx.restoreTransform();
            }

            RenderComposition(context, parentStyle);
        }

        public bool _contains(IPoint point)
        {
            if (this.symbol != null)
            {
                return this.symbol.contains(point);
            }
            return this._getRectangle().contains(point);
        }

        public bool _cutOff()
        {
            return false;
        }

        /// <summary>
        /// For scaled bar data sources, value models report only their display-or-value, and range
        /// models report only their upper bound. Other models, or unscaled sources, use the base
        /// values.
        /// </summary>
        public override List<Nullable<double>> _getYValues(bool isScaledBarDataSource)
        {
            if (isScaledBarDataSource)
            {
                var itemModel = this.model;
                if (itemModel is IValueDataPointModel)
                {
                    return new List<Nullable<double>> { GetDisplayOrValue() };
                }
                if (itemModel is IRangeDataPointModel)
                {
                    return new List<Nullable<double>> { GetDisplayOrUpper() };
                }
            }

            return base._getYValues(isScaledBarDataSource);
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> elementPicker)
        {
            // A point only answers hit tests for its own z-level.
            if (this._zLevel != zLevel)
                return null;

            if (!columnMarkerPackable.contains(point))
                return null;
            // Data labels are checked before the point itself, so a hit on a label wins over the
            // marker beneath it.
            var datalabelQueryResult = _pointLayoutListView()?._hitTest(point, zLevel, elementPicker);
            if (datalabelQueryResult != null)
                return datalabelQueryResult;

            var currentResult = new PlotElementInfo(point, this, this, (ElementType)ChartDataLoader.GetIntValue(19), null);
            // A null picker accepts the point; otherwise the predicate decides, and a rejection
            // yields null rather than a base result.
            if (elementPicker == null || elementPicker.predicate(currentResult))
                return currentResult;

            return null;
        }

        protected override void RenderContent(IRenderSurface context, IRenderState parentStyle)
        {
            context.beginTransform();
            this.columnMarkerPackable._flush(context, parentStyle);
            context.restoreTransform();
        }

        /// <summary>
        /// Applies the external style after the base calculation, so external settings override the
        /// computed style.
        /// </summary>
        public override IStyle2 _calculateStyle(IRenderState parentStyle)
        {
            var style = base._calculateStyle(parentStyle);
            ApplyExternalStyle(style);
            return style;
        }

        public override IRectangle _getBoundingRectangle()
        {
            var rect = base._getBoundingRectangle();
            // Keeps the centre but uses zero size when the symbol is hidden, so a hidden point
            // takes up no layout space.
            if (rect != null && !showSymbol())
                rect = new Rectangle(rect.center.X, rect.center.Y, 0, 0);
            return rect;
        }
        
        public String _getSymbolName()
        {
            // The legend shape takes precedence over the default shape.
            if (_getLegendShape() != null)
                return _getLegendShape();
            return shape;
        }

        public override bool _isVisible()
        {
            // Points whose value lies outside the axes range are treated as visible, bypassing the
            // base check.
            if (valueIsOutOfAxesRange)
            {
                return true;
            }
            return base._isVisible();
        }

        public IPoint _getCoordinateValue()
        {
            return this._coordinateValue;
        }

        public void _setCoordinateValue(IPoint point)
        {
            this._coordinateValue = point;
        }

        public IStyle2 _getStyle()
        {
            // Built once from an empty style with the internal data point options applied. Later
            // changes to the internal style do not reach this cached value.
            if (this._style == null)
            {
                this._style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
                ChartOptionConverter._applyDataPointStyleOption(this._style, this._internalStyle());
            }

            return this._style;
        }

        /// <summary>
        /// X and Y are null until `_setCoordinateValue` has supplied a point.
        /// </summary>
        public Nullable<double> _getX()
        {
            if (this._coordinateValue == null)
                return null;
            return this._coordinateValue.X;
        }

        public Nullable<double> _getY()
        {
            if (this._coordinateValue == null)
                return null;
            return this._coordinateValue.Y;
        }
    }
}
