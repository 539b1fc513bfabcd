/*
 * A trendline label that stacks math expressions into one block, places that block against a point
 * on the trendline, and draws it. _layout is the entry point. On its first call it measures and
 * stacks the expressions into bounds. It then picks a target point and value from the series by
 * placement, and derives an anchor on the label from axis mode, swapped axes, axis reversal and
 * position. Finally it shifts the label so the anchor lands on the target and passes the bounds to
 * the default label adjustment policy. _translate keeps bounds and every expression moving
 * together, and RenderContent draws nothing until _layout has created bounds.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 趋势线表达式标签项
    /// </summary>
    internal class CartesianFunctionalTrendlineOverlayItem : ChartElement3<ITrendlineLabelView>, ITrendlineView, IShapeView, IView, IInterfaceQuery
    {
        /// <summary>
        /// 表达式集
        /// </summary>
        protected readonly List<MathExpression> expressionItems;

        /// <summary>
        /// 标签选项
        /// </summary>
        protected readonly IPositioned options;

        /// <summary>
        /// 标签区域
        /// </summary>
        protected IRectangle bounds;

        /// <summary>
        /// 构造
        /// </summary>
        public CartesianFunctionalTrendlineOverlayItem(ITrendlineLabelView view, List<MathExpression> expressionItems, IPositioned options) : base(view)
        {
            this.expressionItems = expressionItems;
            this.options = options;
        }

        /// <summary>
        /// 获取当前item
        /// </summary>
        public TrendlineOverlay2 _cartesianFunctionalTrendlineOverlayItemView()
        {
            // Yields null when Owner is not a TrendlineOverlay2; ResolveTextStyle uses the result
            // without a check, so text styling requires that owner type.
            return Owner as TrendlineOverlay2;
        }

        /// <summary>
        /// _translate
        /// </summary>
        public void _translate(double dx, double dy)
        {
            // Before _layout sets bounds this does nothing. Afterwards bounds and each non-null
            // expression get the same offset, so the stacked arrangement built by
            // LayoutExpressions keeps its shape.
            if (bounds != null)
            {
                bounds.Left += dx;
                bounds.Top += dy;
                foreach (MathExpression item in expressionItems)
                {
                    if (item != null)
                    {
                        item.translate(dx, dy);
                    }
                }
            }
        }

        /// <summary>
        /// _shape
        /// </summary>
        public IShape _shape()
        {
            // Reads bounds directly, so it needs _layout to have run. The shape is centred on the
            // label block, uses its width and height, and takes its rotation from
            // ChartDataLoader.GetDoubleValue(0).
            return new RotatedShape(bounds.center.X, bounds.center.Y, bounds.width, bounds.height, ChartDataLoader.GetDoubleValue(0));
        }

        /// <summary>
        /// 表达式集
        /// </summary>
        public List<MathExpression> expressions
        {
            get
            {
                // Returns the same list the item measures, translates and renders, so edits
                // through this property change what is laid out and drawn.
                return expressionItems;
            }
        }

        /// <summary>
        /// 布局
        /// </summary>
        public virtual void _layout(IRenderSurface surface, List<IPoint> points, List<double> categoryValues, List<double> values)
        {
            // Measuring happens only on the first call. Later calls keep the existing bounds and
            // move the label from wherever earlier translations left it.
            if (bounds == null)
            {
                bounds = LayoutExpressions(surface, expressionItems);
            }
            // labelBounds is a copy taken before any move, so the edge coordinates read in the
            // Cartesian branches describe the label at its current, unmoved position.
            IRectangle labelBounds = bounds.clone();
            ICartesianGroupView groupView = Owner._getCartesianGroupView();
            IAxisView xAxisView = groupView._xAxisView();
            IPoint anchor = labelBounds.center;
            IPoint target;
            double value;
            // The same index selects both the point and the value, so points and values must be
            // parallel lists. OUTSIDE uses index GetIntValue(0), INSIDE uses the floor of
            // points.Count divided by GetDoubleValue(16), and any other placement uses
            // points.Count minus GetIntValue(1).
            if (options.placement == GrapeCity.DataVisualization.Options.AnnotationPlacement.OUTSIDE)
            {
                target = ArrayExtensions.Get<IPoint>(points, ChartDataLoader.GetIntValue(0));
                value = ArrayExtensions.Get<double>(values, ChartDataLoader.GetIntValue(0));
            }
            else if (options.placement != GrapeCity.DataVisualization.Options.AnnotationPlacement.INSIDE)
            {
                target = ArrayExtensions.Get<IPoint>(points, points.Count - ChartDataLoader.GetIntValue(1));
                value = ArrayExtensions.Get<double>(values, points.Count - ChartDataLoader.GetIntValue(1));
            }
            else
            {
                target = ArrayExtensions.Get<IPoint>(points, MathHelper.floor(points.Count / ChartDataLoader.GetDoubleValue(16)));
                value = ArrayExtensions.Get<double>(values, MathHelper.floor(points.Count / ChartDataLoader.GetDoubleValue(16)));
            }

            GrapeCity.DataVisualization.Options.AxisMode axisMode = groupView._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
            IRadialAxisLayout radialLayout;
            // Every axis mode other than CARTESIAN and XY takes the radial path, which relies on
            // the x-axis view implementing IRadialAxisLayout.
            if (axisMode != GrapeCity.DataVisualization.Options.AxisMode.CARTESIAN && axisMode != GrapeCity.DataVisualization.Options.AxisMode.XY)
            {
                radialLayout = xAxisView as IRadialAxisLayout;
                // The label is first centred on the target. The anchor is then chosen from the
                // moved bounds relative to the radial centre, so the corner picked depends on
                // which side of the centre the label now sits.
                _translate(target.X - anchor.X, target.Y - anchor.Y);
                anchor = GetAnchorPoint(bounds.clone(), new Point2D(radialLayout.CenterX, radialLayout.CenterY), options.position);
            }
            else
            {
                if (groupView._getCartesianPlotView()._isSwapedAxes())
                {
                    if (options.placement != GrapeCity.DataVisualization.Options.AnnotationPlacement.INSIDE)
                    {
                        // Comparing two bools with == acts as XNOR. The bottom edge is chosen when
                        // placement is OUTSIDE and the x-axis reversal flag, as 1 or 0, equals
                        // GetIntValue(0), or when neither holds. Flipping either condition flips
                        // the edge.
                        if (options.placement == GrapeCity.DataVisualization.Options.AnnotationPlacement.OUTSIDE == ((groupView._xAxisView()._scaleModel._getReversed() ? 1 : 0) == ChartDataLoader.GetIntValue(0)))
                        {
                            anchor.Y = labelBounds.bottom;
                        }
                        else
                        {
                            anchor.Y = labelBounds.Top;
                        }
                    }

                    // The offset stays at GetDoubleValue(0) for CENTER; other positions get a
                    // horizontal offset derived from the label width.
                    double offsetX = ChartDataLoader.GetDoubleValue(0);
                    if (options.position != GrapeCity.DataVisualization.Options.AnnotationPosition.CENTER)
                    {
                        // The same XNOR pattern, here with RIGHT and the y-axis reversal flag,
                        // makes the offset negative when both conditions agree and positive
                        // otherwise.
                        if (options.position == GrapeCity.DataVisualization.Options.AnnotationPosition.RIGHT == ((groupView._yAxisView()._scaleModel._getReversed() ? 1 : 0) == ChartDataLoader.GetIntValue(0)))
                        {
                            offsetX = -labelBounds.width / ChartDataLoader.GetDoubleValue(16);
                        }
                        else
                        {
                            offsetX = labelBounds.width / ChartDataLoader.GetDoubleValue(16);
                        }
                    }

                    // If the series value is below the x axis's actual origin, the offset's sign
                    // is flipped. A missing origin is treated as GetDoubleValue(0).
                    System.Nullable<double> origin = xAxisView._getAcutalOrigin();
                    double originValue = origin.HasValue ? origin.Value : ChartDataLoader.GetDoubleValue(0);
                    if (originValue > value)
                    {
                        offsetX = -offsetX;
                    }

                    anchor.X += offsetX;
                }
                else
                {
                    // Without swapped axes the roles turn: placement selects the left or right
                    // edge for the anchor, and position shifts it vertically. When the RIGHT test
                    // agrees, the sign is positive, the opposite of the swapped branch.
                    if (options.placement != GrapeCity.DataVisualization.Options.AnnotationPlacement.INSIDE)
                    {
                        if (options.placement == GrapeCity.DataVisualization.Options.AnnotationPlacement.OUTSIDE == ((groupView._xAxisView()._scaleModel._getReversed() ? 1 : 0) == ChartDataLoader.GetIntValue(0)))
                        {
                            anchor.X = labelBounds.Left;
                        }
                        else
                        {
                            anchor.X = labelBounds.right;
                        }
                    }

                    double offsetY = ChartDataLoader.GetDoubleValue(0);
                    if (options.position != GrapeCity.DataVisualization.Options.AnnotationPosition.CENTER)
                    {
                        if (options.position == GrapeCity.DataVisualization.Options.AnnotationPosition.RIGHT == ((groupView._yAxisView()._scaleModel._getReversed() ? 1 : 0) == ChartDataLoader.GetIntValue(0)))
                        {
                            offsetY = labelBounds.height / ChartDataLoader.GetDoubleValue(16);
                        }
                        else
                        {
                            offsetY = -labelBounds.height / ChartDataLoader.GetDoubleValue(16);
                        }
                    }

                    // The origin comparison again uses the x-axis view, as in the swapped branch,
                    // and mirrors the vertical offset for values below the origin.
                    System.Nullable<double> origin = xAxisView._getAcutalOrigin();
                    double originValue = origin.HasValue ? origin.Value : ChartDataLoader.GetDoubleValue(0);
                    if (originValue > value)
                    {
                        offsetY = -offsetY;
                    }

                    anchor.Y += offsetY;
                }
            }

            // This shift makes the anchor coincide with the target. The adjustment policy then
            // receives this item, its bounds and the plot area rectangle for any final correction.
            _translate(target.X - anchor.X, target.Y - anchor.Y);
            LabelAdjustmentPolicy._defaultLabelAdjustmentPolicy().adjustLabel(this, bounds, groupView._getCartesianPlotView()._getLayoutView()._getPlotAreaView()._getRectangle());
        }

        /// <summary>
        /// 绘制表达式
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            // A null bounds means _layout has not yet run, so nothing is drawn.
            if (bounds != null)
            {
                foreach (MathExpression item in expressionItems)
                {
                    if (item != null)
                    {
                        item.render(surface);
                    }
                }
            }
        }

        /// <summary>
        /// 纵向排列表达式并返回其整体区域
        /// </summary>
        protected IRectangle LayoutExpressions(IRenderSurface surface, List<MathExpression> items)
        {
            // Each non-null expression is measured with the resolved text style and stacked
            // vertically. Its vertical shift is the running height plus its own height. For
            // heights 10 and 20, the first moves 10 and the second 30 beyond the starting height,
            // and the total grows by 30. Width is the widest item.
            double maxWidth = ChartDataLoader.GetDoubleValue(0);
            double totalHeight = ChartDataLoader.GetDoubleValue(0);
            foreach (MathExpression item in items)
            {
                if (item == null)
                {
                    continue;
                }

                // The text style is resolved again for each item, and each call goes through the
                // owner chain in ResolveTextStyle.
                item.preview(surface, ResolveTextStyle());
                IRectangle itemBounds = item.CloneBounds();
                maxWidth = MathHelper.larger(maxWidth, itemBounds.width);
                item.translate(ChartDataLoader.GetDoubleValue(0), totalHeight + itemBounds.height);
                totalHeight += itemBounds.height;
            }

            // Centring iterates the expressionItems field rather than items. When called from
            // _layout, these are the same list.
            CenterExpressions(expressionItems, maxWidth);
            // The block's origin comes from GetDoubleValue(0); callers position it later through
            // _translate.
            return new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), maxWidth, totalHeight);
        }

        /// <summary>
        /// 获取表达式文本样式
        /// </summary>
        private IStyle2 ResolveTextStyle()
        {
            // The policy is selected from the plot configuration's plugins and the overlay
            // definition's plugin collection. It then turns the label options' text style into the
            // style for this overlay.
            TextStyle textStyle = options.textStyle;
            IOverlayDefinition definition = _cartesianFunctionalTrendlineOverlayItemView()._cartesianTrendlineOverlayView()._getDefinition();
            return TrendlineExpressionTextStylePolicyBuilders._defaultBuildInTrendlineExpressionTextStylePolicyBuilders()._trendlineExpressionTextStylePolicy(definition._getPlotDefinition()._plotConfigOption.plugins, definition._pluginCollection)._getTextStyle(textStyle, _cartesianFunctionalTrendlineOverlayItemView());
        }

        /// <summary>
        /// 水平居中表达式
        /// </summary>
        private void CenterExpressions(List<MathExpression> items, double width)
        {
            foreach (MathExpression item in items)
            {
                if (item != null)
                {
                    IRectangle itemBounds = item.CloneBounds();
                    // Each item moves horizontally by the gap between the block width and its own
                    // width, divided by GetDoubleValue(16). Its vertical position from stacking is
                    // unchanged.
                    item.translate((width - itemBounds.width) / ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(0));
                }
            }
        }

        /// <summary>
        /// 根据中心点获取锚点
        /// </summary>
        private IPoint GetAnchorPoint(IRectangle area, IPoint center, GrapeCity.DataVisualization.Options.AnnotationPosition position)
        {
            // CENTER skips the search. Otherwise, eight probe points offset from the middle in
            // eight directions are paired index by index with eight edge and corner points of the
            // area, listed in the same order.
            IPoint middle = area.center;
            if (position == GrapeCity.DataVisualization.Options.AnnotationPosition.CENTER)
            {
                return middle;
            }

            List<IPoint> directions = new List<IPoint>
            {
                new Point2D(middle.X - ChartDataLoader.GetDoubleValue(1), middle.Y - ChartDataLoader.GetDoubleValue(1)),
                new Point2D(middle.X - ChartDataLoader.GetDoubleValue(1), middle.Y),
                new Point2D(middle.X - ChartDataLoader.GetDoubleValue(1), middle.Y + ChartDataLoader.GetDoubleValue(1)),
                new Point2D(middle.X, middle.Y + ChartDataLoader.GetDoubleValue(1)),
                new Point2D(middle.X + ChartDataLoader.GetDoubleValue(1), middle.Y + ChartDataLoader.GetDoubleValue(1)),
                new Point2D(middle.X + ChartDataLoader.GetDoubleValue(1), middle.Y),
                new Point2D(middle.X + ChartDataLoader.GetDoubleValue(1), middle.Y - ChartDataLoader.GetDoubleValue(1)),
                new Point2D(middle.X, middle.Y - ChartDataLoader.GetDoubleValue(1))
            };
            List<IPoint> corners = new List<IPoint>
            {
                new Point2D(area.Left, area.Top),
                new Point2D(area.Left, middle.Y),
                new Point2D(area.Left, area.bottom),
                new Point2D(middle.X, area.bottom),
                new Point2D(area.right, area.bottom),
                new Point2D(area.right, middle.Y),
                new Point2D(area.right, area.Top),
                new Point2D(middle.X, area.Top)
            };
            // For positions other than ABOVE, the corner paired with the probe nearest the radial
            // centre is returned. For ABOVE, that index is shifted by GetDoubleValue(40) modulo
            // GetDoubleValue(57), which picks a different entry.
            if (position != GrapeCity.DataVisualization.Options.AnnotationPosition.ABOVE)
            {
                return ArrayExtensions.Get<IPoint>(corners, FindNearestIndex(directions, center));
            }

            return ArrayExtensions.Get<IPoint>(corners, (FindNearestIndex(directions, center) + ChartDataLoader.GetDoubleValue(40)) % ChartDataLoader.GetDoubleValue(57));
        }

        /// <summary>
        /// 获取最近点的索引
        /// </summary>
        private double FindNearestIndex(List<IPoint> candidates, IPoint target)
        {
            // A linear scan by squared distance. The strict less-than keeps the earlier index on
            // ties. If the list is empty, or no candidate beats the starting distance from
            // GetDoubleValue(39), the starting index is returned.
            double nearestIndex = ChartDataLoader.GetDoubleValue(0);
            double nearestDistance = ChartDataLoader.GetDoubleValue(39);
            for (int index = ChartDataLoader.GetIntValue(0); index < candidates.Count; index += ChartDataLoader.GetIntValue(1))
            {
                IPoint candidate = ArrayExtensions.Get<IPoint>(candidates, index);
                double distance = (target.X - candidate.X) * (target.X - candidate.X) + (target.Y - candidate.Y) * (target.Y - candidate.Y);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearestIndex = index;
                }
            }

            return nearestIndex;
        }
    }
}
