/*
 * Lays out, draws and hit-tests one open-high-low-close point as a vertical high-low line with a
 * left tick at the open value and a right tick at the close value. ResetLayoutData turns the
 * model's four values into six pixel points through the axis scales, then calls _refresh, which
 * derives the bounding rectangle and the hit regions, and finally adds the element to the plot
 * view's visual list. RenderContent applies styles and flushes the drawables collection that holds
 * this element, while Draw strokes the lines from the stored points. _hitTest, the adorner
 * locations and the cross and level trackers all read the same stored points, rectangle and hit
 * regions, so they depend on layout having run first.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OhlcSeries : StockDataPoint2, IOhlcPointView, IStockPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IStockPointModel, IDataPointValue, IChartItem, IDrawable
    {
        /// <summary>
        /// Filled by _refresh at fixed slots 0 to 4 (low end, open tick, close tick, high end,
        /// whole high-low line); _contains and _hitTest read it, so _refresh must have run before
        /// either is called.
        /// </summary>
        private List<IRectangle> hitRegions;

        public const double __padding = 10;

        private IPoint highLowStart;

        private IPoint highLowEnd;

        private IPoint openStart;

        private IPoint openEnd;

        private IPoint closeStart;

        private IPoint closeEnd;

        private readonly ElementCollection drawables;

        /// <summary>
        /// The drawables collection holds this element alone, so flushing it in RenderContent acts
        /// only on this point.
        /// </summary>
        public OhlcSeries(ICartesianSeriesView chart, IStockValuePoint serie, int index, IPointStyleBuilder scopeDataView) : base(chart, serie, index, scopeDataView)
        {
            this.drawables = new ElementCollection(new IDrawable[1]
            {
                this
            });
        }

        public IPoint _highLowStart()
        {
            return this.highLowStart;
        }

        /// <summary>
        /// The setters store a clone, so later changes to the caller's point do not move the stored
        /// geometry; the getters hand back the stored reference itself.
        /// </summary>
        public void _setHighLowStart(IPoint value)
        {
            if (value == null)
            {
                this.highLowStart = null;
            }
            else
            {
                this.highLowStart = value.clone();
            }
        }

        public IPoint _highLowEnd()
        {
            return this.highLowEnd;
        }

        public void _setHighLowEnd(IPoint value)
        {
            if (value == null)
            {
                this.highLowEnd = null;
            }
            else
            {
                this.highLowEnd = value.clone();
            }
        }

        public IPoint _openStart()
        {
            return this.openStart;
        }

        public void _setOpenStart(IPoint value)
        {
            if (value == null)
            {
                this.openStart = null;
            }
            else
            {
                this.openStart = value.clone();
            }
        }

        public IPoint _openEnd()
        {
            return this.openEnd;
        }

        public void _setOpenEnd(IPoint value)
        {
            if (value == null)
            {
                this.openEnd = null;
            }
            else
            {
                this.openEnd = value.clone();
            }
        }

        public IPoint _closeStart()
        {
            return this.closeStart;
        }

        public void _setCloseStart(IPoint value)
        {
            if (value == null)
            {
                this.closeStart = null;
            }
            else
            {
                this.closeStart = value.clone();
            }
        }

        public IPoint _closeEnd()
        {
            return this.closeEnd;
        }

        public void _setCloseEnd(IPoint value)
        {
            if (value == null)
            {
                this.closeEnd = null;
            }
            else
            {
                this.closeEnd = value.clone();
            }
        }

        protected PlotView GetPlotView()
        {
            return this._getPlotView() as PlotView;
        }

        /// <summary>
        /// The transform is begun before and restored after drawing, and the surface style is
        /// cleared before the computed and external styles are applied, so what this element sets
        /// stays scoped to it.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            IStyle2 style = null;
            surface.beginTransform();
            StyleBuilder._clearStyle(surface);
            style = this._calculateStyle(state);
            StyleBuilder._applyStyle(surface, style);
            this.ApplyExternalStyle(surface);
            this.drawables._flush(surface, state);
            surface.restoreTransform();
        }

        /// <summary>
        /// The high-low line is drawn only when both ends exist; each tick is skipped when an end
        /// is missing or equalsWith reports its two ends as equal, which avoids stroking a
        /// zero-length line.
        /// </summary>
        public void Draw(IRenderSurface surface, IRenderState state)
        {
            IPoint point = this._highLowStart();
            if (point != null)
            {
                if (this.highLowEnd != null)
                {
                    surface.drawLine(point.X, point.Y, this.highLowEnd.X, this.highLowEnd.Y, null, null);
                }
            }
            if (this.openStart != null && this.openEnd != null && !this.openStart.equalsWith(this.openEnd))
            {
                surface.drawLine(this.openStart.X, this.openStart.Y, this.openEnd.X, this.openEnd.Y, null, null);
            }
            if (this.closeStart != null && this.closeEnd != null && !this.closeStart.equalsWith(this.closeEnd))
            {
                surface.drawLine(this.closeStart.X, this.closeStart.Y, this.closeEnd.X, this.closeEnd.Y, null, null);
            }
        }

        /// <summary>
        /// Returns true as soon as any non-null hit region contains the point; slots left empty by
        /// _refresh are skipped.
        /// </summary>
        public bool _contains(IPoint pt)
        {
            using (List<IRectangle>.Enumerator enumerator = this.hitRegions.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current != null && enumerator.Current.contains(pt))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool _cutOff()
        {
            return false;
        }

        /// <summary>
        /// Only elements on the requested z-level answer. Regions are tried in slot order 0 to 4
        /// and the first one containing the point wins; slot 4 falls outside the switch, so its
        /// name stays null.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint pt, int zOrder, IPredicate<PlotElementInfo> filter)
        {
            if (this._zLevel != zOrder)
            {
                return null;
            }
            for (int i = 0; i < this.hitRegions.Count; i++)
            {
                IRectangle region = ArrayExtensions.Get<IRectangle>(this.hitRegions, i);
                if (region != null && region.contains(pt))
                {
                    string name = null;
                    switch (i)
                    {
                        case 0:
                            name = "";
                            break;
                        case 1:
                            name = "";
                            break;
                        case 2:
                            name = "";
                            break;
                        case 3:
                            name = "";
                            break;
                    }
                    PlotElementInfo info = new PlotElementInfo(pt, this, this, (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(19), name);
                    // A filter that rejects the info ends the test with null rather than falling
                    // back to the base hit test.
                    if (filter != null && !filter.predicate(info))
                    {
                        return null;
                    }
                    return info;
                }
            }
            // Reached only when no hit region contains the point.
            return base._hitTest(pt, zOrder, filter);
        }

        /// <summary>
        /// Adorners go to the low end, the open tick's outer end, the close tick's outer end and
        /// the high end, in that order; clones are pushed so moving an adorner cannot change the
        /// stored layout.
        /// </summary>
        protected override List<IPoint> CreateAdornerLocations()
        {
            List<IPoint> list = new List<IPoint>();
            if (this._highLowStart() != null)
            {
                list.Push(this._highLowStart().clone());
            }
            if (this._openStart() != null)
            {
                list.Push(this._openStart().clone());
            }
            if (this._closeEnd() != null)
            {
                list.Push(this._closeEnd().clone());
            }
            if (this._highLowEnd() != null)
            {
                list.Push(this._highLowEnd().clone());
            }
            return list;
        }

        /// <summary>
        /// No label view is made when the point has no data label text.
        /// </summary>
        public override ILabelView _createDataLabelView(DataLabelOptions2 serieDataLabelView)
        {
            ITextHolder textHolder = this._dataLabel();
            if (textHolder == null)
            {
                return null;
            }
            return new DataLabelView2(this, textHolder, serieDataLabelView);
        }

        /// <summary>
        /// Works in two spaces: the bar's horizontal extent is found in x-axis data units around
        /// the point's scale value, then both ends and the four prices are mapped to pixels.
        /// </summary>
        protected override void ResetLayoutData(IRenderSurface surface, IRenderState state)
        {
            base.ResetLayoutData(surface, state);
            double? high = this.model._getHigh();
            double? low = this.model._getLow();
            double? open = this.model._getOpen();
            double? close = this.model._getClose();
            PlotView plotView = this.GetPlotView();
            // Falls back to a distance of 1 when the plot view reports no minimum distance between
            // dimension values.
            double distance = plotView._minDistanceInDimensionValues() ?? 1.0;
            IAxisView xAxis = plotView._xAxisView();
            IAxisView yAxis = plotView._yAxisView();
            double? center = this.GetCartesianGroupView()._getXScaleValue(this);
            // Without an x position nothing is laid out: the points keep their previous values,
            // _refresh is not called and the element is not added to the visual views.
            if (!center.HasValue)
            {
                return;
            }
            // Example: center 5, distance 1 and bar width 0.6 give start 4.7 and end 5.3 in data
            // units, a bar centered on the point.
            double start = center.Value - 0.5 * distance * plotView._barWidth();
            double end = start + distance * plotView._barWidth();
            double? scaledStart = xAxis._scaleModel._value(start);
            double? scaledEnd = xAxis._scaleModel._value(end);
            // Either end failing to map leaves the earlier layout in place, the same as a missing
            // center.
            if (!scaledStart.HasValue || !scaledEnd.HasValue || DoubleHelper.isNaN(scaledStart) || DoubleHelper.isNaN(scaledEnd))
            {
                return;
            }
            start = scaledStart.Value;
            end = scaledEnd.Value;
            // Example: ends mapped to 100 and 160 pixels give a middle of 130; the open tick then
            // runs 100 to 130 and the close tick 130 to 160.
            double middle = (start + end) / 2.0;
            double? highValue = yAxis._scaleModel._value(high);
            double? lowValue = yAxis._scaleModel._value(low);
            double? openValue = yAxis._scaleModel._value(open);
            double? closeValue = yAxis._scaleModel._value(close);
            // A price the y scale cannot map is replaced by a loader value; the filter below drops
            // whichever of the four are NaN before the extremes are taken.
            double highY = highValue.HasValue ? highValue.Value : ChartDataLoader.GetDoubleValue(2);
            double lowY = lowValue.HasValue ? lowValue.Value : ChartDataLoader.GetDoubleValue(2);
            double openY = openValue.HasValue ? openValue.Value : ChartDataLoader.GetDoubleValue(2);
            double closeY = closeValue.HasValue ? closeValue.Value : ChartDataLoader.GetDoubleValue(2);
            List<double> list = new List<double>
            {
                highY,
                lowY,
                openY,
                closeY
            }.filter((double x) => !DoubleHelper.isNaN(x));
            // The high-low line runs between the smallest and largest mapped values of all four
            // prices, not just high and low, so an open or close outside the high-low range still
            // sits on the line.
            double minY = ((list.Count > 0) ? MathHelper.min(list.toArray()) : ChartDataLoader.GetDoubleValue(2));
            double maxY = ((list.Count > 0) ? MathHelper.max(list.toArray()) : ChartDataLoader.GetDoubleValue(2));
            if (!DoubleHelper.isNaN(middle) && !DoubleHelper.isNaN(minY))
            {
                this.highLowStart = new Point2D(middle, minY);
            }
            if (!DoubleHelper.isNaN(middle) && !DoubleHelper.isNaN(maxY))
            {
                this.highLowEnd = new Point2D(middle, maxY);
            }
            if (!DoubleHelper.isNaN(middle) && !DoubleHelper.isNaN(openY))
            {
                // The open tick goes left from the middle by half the bar's pixel width and the
                // close tick goes right by the same amount.
                this.openStart = new Point2D(middle - MathHelper.abs(end - start) / 2.0, openY);
                this.openEnd = new Point2D(middle, openY);
            }
            if (!DoubleHelper.isNaN(middle) && !DoubleHelper.isNaN(closeY) && !DoubleHelper.isNaN(end) && !DoubleHelper.isNaN(start))
            {
                this.closeStart = new Point2D(middle, closeY);
                this.closeEnd = new Point2D(middle + MathHelper.abs(end - start) / 2.0, closeY);
            }
            // The bounding rectangle and hit regions must be rebuilt from the new points before
            // the element is registered with the plot view.
            this._refresh();
            plotView._visualViews.Push(this);
        }

        /// <summary>
        /// Gathers the hit trackers made for every tracker option in the plot configuration,
        /// skipping options that yield none.
        /// </summary>
        public override List<IHitTracker> _tracker()
        {
            List<IHitTracker> result = new List<IHitTracker>();
            foreach (ITracker tracker in this.GetPlotDefinition()._plotConfigOption.trackers)
            {
                List<IHitTracker> list = this.CreateTrackers(tracker);
                if (list != null && list.Count > 0)
                {
                    list.forEach((IHitTracker y) => result.Push(y));
                }
            }
            return result;
        }

        /// <summary>
        /// Trackers are made only when the x-axis view implements IAxisLabelMeasure; Cross gives up
        /// to four lines, Level gives one, and any other type gives null.
        /// </summary>
        private List<IHitTracker> CreateTrackers(ITracker option)
        {
            if ((this._getPlotView() as ICartesianPlotView)._xAxisView() is IAxisLabelMeasure)
            {
                if (option.type == GrapeCity.DataVisualization.Options.TrackerType.Cross)
                {
                    return this.CreateCrossTrackers(option);
                }
                if (option.type == GrapeCity.DataVisualization.Options.TrackerType.Level)
                {
                    return new List<IHitTracker>
                    {
                        this.CreateVerticalTracker(option)
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one guide line with its own hover rectangle for each existing point among the
        /// open tick, close tick, low end and high end, splitting the bar vertically so the
        /// rectangles sit side by side.
        /// </summary>
        private List<IHitTracker> CreateCrossTrackers(ITracker option)
        {
            IAxisLabelMeasure axis = (this._getPlotView() as ICartesianPlotView)._xAxisView() as IAxisLabelMeasure;
            List<IHitTracker> list = new List<IHitTracker>();
            IRectangle startRect = null;
            IRectangle endRect = null;
            IRectangle openRect = null;
            IRectangle closeRect = null;
            IPoint point = this._highLowStart();
            if (this.openStart != null)
            {
                double height = ChartDataLoader.GetDoubleValue(36);
                double top = this.openStart.Y;
                // The gap between open and close is split in halves. Example: open at 50 and close
                // at 90 give an open rectangle from 50 to 70; open at 90 and close at 50 move it
                // to 70 to 90.
                if (this.closeEnd != null)
                {
                    if (this.closeEnd.Y > this.openStart.Y)
                    {
                        height = MathHelper.abs(this.closeEnd.Y - this.openStart.Y) / 2.0;
                    }
                    else
                    {
                        top = this.closeEnd.Y + MathHelper.abs(this.closeEnd.Y - this.openStart.Y) / 2.0;
                        height = MathHelper.abs(this.closeEnd.Y - this.openStart.Y) / 2.0;
                    }
                }
                openRect = new Rectangle(this.openStart.X, top, this._getRectangle().width, height);
                Point2D pt = new Point2D(0.0, 0.0);
                Point2D pt2 = new Point2D(0.0, 0.0);
                // With swapped axes the guide is vertical at the rectangle's right edge across the
                // full plot height; otherwise it is horizontal at the point's y across the full
                // plot width.
                if (this.IsSwappedAxes())
                {
                    double x = openRect.right;
                    pt = new Point2D(x, axis._plotRect().Top);
                    pt2 = new Point2D(x, axis._plotRect().bottom);
                }
                else
                {
                    double y = this.openStart.Y;
                    pt = new Point2D(axis._plotRect().Left, y);
                    pt2 = new Point2D(axis._plotRect().right, y);
                }
                list.Push(new LineShape2(option, pt, pt2, openRect));
            }
            if (this.closeEnd != null)
            {
                double height2 = ChartDataLoader.GetDoubleValue(36);
                double top2 = this.closeEnd.Y;
                // Takes the half of the gap the open rectangle left. Example: open 50 and close 90
                // put the close rectangle at 70 to 90; open 90 and close 50 put it at 50 to 70.
                if (this.openStart != null)
                {
                    if (this.closeEnd.Y > this.openStart.Y)
                    {
                        top2 = openRect.bottom;
                        height2 = MathHelper.abs(this.closeEnd.Y - this.openStart.Y) / 2.0;
                    }
                    else
                    {
                        height2 = MathHelper.abs(this.closeEnd.Y - this.openStart.Y) / 2.0;
                    }
                }
                // The close rectangle is as wide as the whole bar and ends at the close tick's
                // outer x.
                closeRect = new Rectangle(this.closeEnd.X - this._getRectangle().width, top2, this._getRectangle().width, height2);
                Point2D pt3 = new Point2D(0.0, 0.0);
                Point2D pt4 = new Point2D(0.0, 0.0);
                if (this.IsSwappedAxes())
                {
                    double x2 = closeRect.right;
                    pt3 = new Point2D(x2, axis._plotRect().Top);
                    pt4 = new Point2D(x2, axis._plotRect().bottom);
                }
                else
                {
                    double y2 = this.closeEnd.Y;
                    pt3 = new Point2D(axis._plotRect().Left, y2);
                    pt4 = new Point2D(axis._plotRect().right, y2);
                }
                list.Push(new LineShape2(option, pt3, pt4, closeRect));
            }
            if (point != null)
            {
                // The low-end rectangle runs from just beyond the low point down to the open and
                // close rectangles, taking the higher top when both exist, and to the bar's
                // vertical middle when neither does.
                double top3 = this._getRectangle().Top + this._getRectangle().height / 2.0;
                if (openRect != null && closeRect != null)
                {
                    top3 = MathHelper.smaller(openRect.Top, closeRect.Top);
                }
                else if (openRect != null || closeRect != null)
                {
                    top3 = ((openRect == null) ? closeRect.Top : openRect.Top);
                }
                double height3 = MathHelper.abs(point.Y - ChartDataLoader.GetDoubleValue(36) - top3);
                startRect = new Rectangle(this._getRectangle().Left, point.Y - ChartDataLoader.GetDoubleValue(36), this._getRectangle().width, height3);
                Point2D pt5 = new Point2D(0.0, 0.0);
                Point2D pt6 = new Point2D(0.0, 0.0);
                if (this.IsSwappedAxes())
                {
                    double x3 = startRect.right;
                    pt5 = new Point2D(x3, axis._plotRect().Top);
                    pt6 = new Point2D(x3, axis._plotRect().bottom);
                }
                else
                {
                    double y3 = point.Y;
                    pt5 = new Point2D(axis._plotRect().Left, y3);
                    pt6 = new Point2D(axis._plotRect().right, y3);
                }
                list.Push(new LineShape2(option, pt5, pt6, startRect));
            }
            if (this.highLowEnd != null)
            {
                double middle = this._getRectangle().Top + this._getRectangle().height / 2.0;
                // A missing rectangle counts as bottom 0, so the larger bottom is the lower of the
                // two existing rectangles; if neither exists the value stays 0 and the bar's
                // middle is used instead.
                double openBottom = ((openRect == null) ? 0.0 : openRect.bottom);
                double closeBottom = ((closeRect == null) ? 0.0 : closeRect.bottom);
                double top4 = MathHelper.larger(openBottom, closeBottom);
                if (top4 == 0.0)
                {
                    top4 = middle;
                }
                // Makes the rectangle end at the bar's bottom. Example: bar top 40, height 100 and
                // top4 90 give height 50, ending at 140.
                double height4 = this._getRectangle().height - MathHelper.abs(this._getRectangle().Top - top4);
                endRect = new Rectangle(this._getRectangle().Left, top4, this._getRectangle().width, height4);
                Point2D pt7 = new Point2D(0.0, 0.0);
                Point2D pt8 = new Point2D(0.0, 0.0);
                if (this.IsSwappedAxes())
                {
                    double x4 = endRect.right;
                    pt7 = new Point2D(x4, axis._plotRect().Top);
                    pt8 = new Point2D(x4, axis._plotRect().bottom);
                }
                else
                {
                    double y4 = this.highLowEnd.Y;
                    pt7 = new Point2D(axis._plotRect().Left, y4);
                    pt8 = new Point2D(axis._plotRect().right, y4);
                }
                list.Push(new LineShape2(option, pt7, pt8, endRect));
            }
            return list;
        }

        /// <summary>
        /// Enlarges a copy of the bar rectangle upward: the top moves up by the loader value and
        /// the height grows by the same amount, so the bottom stays fixed.
        /// </summary>
        private IHitTracker CreateVerticalTracker(ITracker option)
        {
            IAxisLabelMeasure axis = (this._getPlotView() as ICartesianPlotView)._xAxisView() as IAxisLabelMeasure;
            IRectangle rect = this._getRectangle().clone();
            rect.Top -= ChartDataLoader.GetDoubleValue(36);
            rect.height += ChartDataLoader.GetDoubleValue(36);
            Point2D pt = new Point2D(0.0, 0.0);
            Point2D pt2 = new Point2D(0.0, 0.0);
            // In the normal orientation the vertical guide sits at the bar's middle, or at its
            // left or right edge when the trend position is "start" or "end"; with swapped axes a
            // horizontal guide goes through the rectangle's vertical middle.
            if (!this.IsSwappedAxes())
            {
                string position = this.GetTrendPosition();
                double x = rect.Left + rect.width / 2.0;
                if (position == "start")
                {
                    x = rect.Left;
                }
                else if (position == "end")
                {
                    x = rect.Left + rect.width;
                }
                pt = new Point2D(x, axis._plotRect().Top);
                pt2 = new Point2D(x, axis._plotRect().bottom);
            }
            else
            {
                double y = rect.Top + rect.height / 2.0;
                pt = new Point2D(axis._plotRect().Left, y);
                pt2 = new Point2D(axis._plotRect().right, y);
            }
            return new LineShape2(option, pt, pt2, rect);
        }

        /// <summary>
        /// Maps open and close through the vertical axis scale, putting a loader value in place of
        /// a missing or NaN price.
        /// </summary>
        private string GetTrendPosition()
        {
            double? open = this.model._getOpen();
            double? close = this.model._getClose();
            IAxisView axis = (this._getPlotView() as ICartesianPlotView)._verticalAxisView();
            double? openY = ((open.HasValue && !DoubleHelper.isNaN(open)) ? axis._scaleModel._value(open) : new double?(ChartDataLoader.GetDoubleValue(2)));
            double? closeY = ((close.HasValue && !DoubleHelper.isNaN(close)) ? axis._scaleModel._value(close) : new double?(ChartDataLoader.GetDoubleValue(2)));
            if (DoubleHelper.isNaN(openY) && DoubleHelper.isNaN(closeY))
            {
                return "";
            }
            if (DoubleHelper.isNaN(closeY) && !DoubleHelper.isNaN(openY))
            {
                return "";
            }
            return "";
        }

        /// <summary>
        /// The bounding rectangle is set first because the open and close hit regions take their
        /// width from it.
        /// </summary>
        public void _refresh()
        {
            List<double?> list = new List<double?>
            {
                this.highLowStart?.X,
                this.highLowEnd?.X,
                this.openEnd?.X,
                this.openStart?.X,
                this.closeEnd?.X,
                this.closeStart?.X
            };
            List<double?> list2 = new List<double?>
            {
                this.highLowStart?.Y,
                this.highLowEnd?.Y,
                this.openEnd?.Y,
                this.openStart?.Y,
                this.closeEnd?.Y,
                this.closeStart?.Y
            };
            List<double?> list3 = list.filter((double? x) => x.HasValue);
            List<double?> list4 = list2.filter((double? x) => x.HasValue);
            // Example: x values 130, 130, 130, 100, 160, 130 give left 100 and width 60; when no
            // point exists the earlier rectangle is kept unchanged.
            if (list3.Count > 0 && list4.Count > 0)
            {
                double left = MathHelper.min(list3.toArray());
                double top = MathHelper.min(list4.toArray());
                double right = MathHelper.max(list3.toArray());
                double bottom = MathHelper.max(list4.toArray());
                this._setRectangle(new Rectangle(left, top, right - left, bottom - top));
            }
            // The list is rebuilt on every call, so a point that has become null leaves its slot
            // empty instead of keeping an old region.
            this.hitRegions = new List<IRectangle>();
            IPoint point = this._highLowStart();
            if (point != null)
            {
                // Slot 0 is a square whose side and offset from the low end come from loader
                // values; slot 3 is built the same way around the high end.
                IRectangle region = new Rectangle(point.X - ChartDataLoader.GetDoubleValue(36), point.Y - ChartDataLoader.GetDoubleValue(36), ChartDataLoader.GetDoubleValue(37), ChartDataLoader.GetDoubleValue(37));
                MathHelpers._assignValueToArray<IRectangle>(this.hitRegions, 0.0, region, null);
            }
            if (this.openStart != null)
            {
                // The open region starts at the tick's outer end and spans half the bar width; the
                // close region in slot 2 is its mirror, ending at the close tick's outer end.
                IRectangle region2 = new Rectangle(this.openStart.X, this.openStart.Y - ChartDataLoader.GetDoubleValue(36), this._getRectangle().width / 2.0, ChartDataLoader.GetDoubleValue(37));
                MathHelpers._assignValueToArray<IRectangle>(this.hitRegions, 1.0, region2, null);
            }
            if (this.closeEnd != null)
            {
                IRectangle region3 = new Rectangle(this.closeEnd.X - this._getRectangle().width / 2.0, this.closeEnd.Y - ChartDataLoader.GetDoubleValue(36), this._getRectangle().width / 2.0, ChartDataLoader.GetDoubleValue(37));
                MathHelpers._assignValueToArray<IRectangle>(this.hitRegions, 2.0, region3, null);
            }
            if (this.highLowEnd != null)
            {
                IRectangle region4 = new Rectangle(this.highLowEnd.X - ChartDataLoader.GetDoubleValue(36), this.highLowEnd.Y - ChartDataLoader.GetDoubleValue(36), ChartDataLoader.GetDoubleValue(37), ChartDataLoader.GetDoubleValue(37));
                MathHelpers._assignValueToArray<IRectangle>(this.hitRegions, 3.0, region4, null);
            }
            if (this.highLowStart != null && this.highLowEnd != null)
            {
                // Slot 4 covers the whole high-low line, growing the square's height by the
                // distance between the two ends.
                IRectangle region5 = new Rectangle(this.highLowStart.X - ChartDataLoader.GetDoubleValue(36), this.highLowStart.Y - ChartDataLoader.GetDoubleValue(36), ChartDataLoader.GetDoubleValue(37), this.highLowEnd.Y - this.highLowStart.Y + ChartDataLoader.GetDoubleValue(37));
                MathHelpers._assignValueToArray<IRectangle>(this.hitRegions, 4.0, region5, null);
            }
        }

        /// <summary>
        /// Answers the queried interface name with the element itself or its drawables collection,
        /// and passes any other name to the base.
        /// </summary>
        public override IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == "")
            {
                return this;
            }
            if (interfaceName == "")
            {
                return this.drawables;
            }
            return base.queryInterface(interfaceName);
        }
    }
}
