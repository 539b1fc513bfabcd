/*
 * Draws bar-chart points onto a render surface, and also acts as its own render factory and
 * interface lookup. _buildViewRender hands out this same instance only for "Bar" requests whose
 * definition is a bar series view. _render draws only IBaseLinePointView points. It first tries a
 * rectangle path with the bar border radius from the plot's options. If no path results, it draws
 * a plain rectangle when the four stroke widths are equal or absent. Otherwise it draws the
 * rectangle with stroke width zero and then draws each side as its own line through
 * _renderStrokeWidth.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class DefaultViewRender : IRenderer3, IInterfaceQuery, IRenderFactory
    {
        public void _render(IView definition, IRenderSurface renderer, IRenderState plugin)
        {
            // Both start as null, so path stays null unless the shape builder returns one.
            ICornerRadius borderRadius = default(ICornerRadius);
            IPath path = default(IPath);

            if (definition is IChartPointView)
            {
                // Any other point view type, and any view that is not a chart point, falls through
                // and draws nothing.
                if (definition is IBaseLinePointView)
                {
                    var d = definition as IBaseLinePointView;
                    // The radius is read through the point's plot view, then its definition, then
                    // the bar section of its config options.
                    borderRadius = d._getPlotView()._getDefinition()._getDvConfigOption().bar.borderRadius;
                    path = ChartShapeBuilder._buildRectangleWithBorderRadius(d._getRectangle().Left, d._getRectangle().Top, d._getRectangle().width, d._getRectangle().height, borderRadius);

                    // When a path exists, it is drawn with default fill type, cap and join, and
                    // per-side stroke widths are not applied in this branch.
                    if (path != null)
                    {
                        renderer.drawPath(path, default(GrapeCity.DataVisualization.Options.PathFillType), default(GrapeCity.DataVisualization.Options.LineCap), default(GrapeCity.DataVisualization.Options.LineJoin), null, null);
                    }
                    else
                    {
                        var strokeWidth = d._getStrokeWidth(plugin);
                        // For example, widths 2/2/2/2 or a null margins object draw one rectangle.
                        // Widths top 2, right 0, bottom 2, left 0 take the per-side branch.
                        if (strokeWidth == null || (strokeWidth.top == strokeWidth.right && strokeWidth.top == strokeWidth.bottom && strokeWidth.top == strokeWidth.left))
                        {
                            renderer.drawRect(d._getRectangle().Left, d._getRectangle().Top, d._getRectangle().width, d._getRectangle().height, null, null);
                        }
                        else
                        {
                            // The rectangle is drawn with stroke width zero inside a begin/restore
                            // pair, and only after that are the individual edges drawn over it.
                            renderer.beginTransform();
                            renderer.strokeWidth = 0;
                            renderer.drawRect(d._getRectangle().Left, d._getRectangle().Top, d._getRectangle().width, d._getRectangle().height, null, null);
                            renderer.restoreTransform();
                            // The plot view is cast to IBarSeriesView so that its swapped-axes
                            // flag selects the horizontal-bar edge mapping. The point's reversed
                            // and isPositive flags are passed as reversed and reversedValue.
                            _renderStrokeWidth(renderer, d._getRectangle(), strokeWidth, ((d._getPlotView() as IBarSeriesView)._isSwapedAxes()), d._reversed(), d._isPositive());
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Returns this shared instance only when type is exactly "Bar" and the definition is a bar
        /// series view. Every other case returns null, so the registry moves on to its next
        /// factory.
        /// </summary>
        public IRenderer3 _buildViewRender(string type, IView definition, IPluginConfig plugin)
        {
            if(type == "Bar")
            {
                if(definition is IPlotViewBase)
                {
                    if(definition as IPlotViewBase is IBarSeriesView)
                    {
                        return this;
                    }
                }
            }

            return null;
        }

        public IInterfaceQuery queryInterface(string intf)
        {
            // Exact, case-sensitive match on two names. Any other name yields null.
            if(intf == "ViewRender" || intf == "IBarViewRender" )
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Each margin side greater than zero sets the drawer's stroke width and draws one edge, in
        /// the order top, bottom, left, right. When reversed equals reversedValue on a vertical
        /// bar, top draws the bottom edge, bottom the top, left the right and right the left. When
        /// the flags differ, each side draws its own edge. Horizontal bars rotate this mapping:
        /// with equal flags, top maps to left, bottom to right, left to bottom and right to top;
        /// with differing flags, top maps to right, bottom to left, left to top and right to
        /// bottom. The drawer keeps the last width that was set.
        /// </summary>
        void _renderStrokeWidth(IRenderSurface drawer, IRectangle rect, IMargins strokeWidth, bool isHorizontalBar, bool reversed, bool reversedValue)
        {
            if(strokeWidth == null)
            {
                return;
            }

            if(strokeWidth.top > 0)
            {
                drawer.strokeWidth = strokeWidth.top;
                if(isHorizontalBar)
                {
                    if(reversed == reversedValue)
                    {
                        drawer.drawLine(rect.Left, rect.Top, rect.Left, rect.bottom, null, null);
                    } else
                    {
                        drawer.drawLine(rect.right, rect.Top, rect.right, rect.bottom, null, null);
                    }
                } else
                {
                    if (reversed == reversedValue)
                    {
                        drawer.drawLine(rect.Left, rect.bottom, rect.right, rect.bottom, null, null);
                    }
                    else
                    {
                        drawer.drawLine(rect.Left, rect.Top, rect.right, rect.Top, null, null);
                    }
                }
            }

            if(strokeWidth != null && strokeWidth.bottom > 0)
            {
                drawer.strokeWidth = strokeWidth.bottom;
                if (isHorizontalBar)
                {
                    if (reversed == reversedValue)
                    {
                        drawer.drawLine(rect.right, rect.Top, rect.right, rect.bottom, null, null);
                    }
                    else
                    {
                        drawer.drawLine(rect.Left, rect.Top, rect.Left, rect.bottom, null, null);
                    }
                }
                else
                {
                    if (reversed == reversedValue)
                    {
                        drawer.drawLine(rect.Left, rect.Top, rect.right, rect.Top, null, null);
                    }
                    else
                    {
                        drawer.drawLine(rect.Left, rect.bottom, rect.right, rect.bottom, null, null);
                    }
                }
            }

            if (strokeWidth != null && strokeWidth.left > 0)
            {
                drawer.strokeWidth = strokeWidth.left;
                if (isHorizontalBar)
                {
                    if (reversed == reversedValue)
                    {
                        drawer.drawLine(rect.Left, rect.bottom, rect.right, rect.bottom, null, null);
                    }
                    else
                    {
                        drawer.drawLine(rect.Left, rect.Top, rect.right, rect.Top, null, null);
                    }
                }
                else
                {
                    if (reversed == reversedValue)
                    {
                        drawer.drawLine(rect.right, rect.Top, rect.right, rect.bottom, null, null);
                    }
                    else
                    {
                        drawer.drawLine(rect.Left, rect.Top, rect.Left, rect.bottom, null, null);
                    }
                }
            }

            if (strokeWidth != null && strokeWidth.right > 0)
            {
                drawer.strokeWidth = strokeWidth.right;
                if (isHorizontalBar)
                {
                    if (reversed == reversedValue)
                    {
                        drawer.drawLine(rect.Left, rect.Top, rect.right, rect.Top, null, null);
                    }
                    else
                    {
                        drawer.drawLine(rect.Left, rect.bottom, rect.right, rect.bottom, null, null);
                    }
                }
                else
                {
                    if (reversed == reversedValue)
                    {
                        drawer.drawLine(rect.Left, rect.Top, rect.Left, rect.bottom, null, null);
                    }
                    else
                    {
                        drawer.drawLine(rect.right, rect.Top, rect.right, rect.bottom, null, null);
                    }
                }
            }
        }
    }
}
