/*
 * Builds the view tree for number-text series and for waterfall charts. CartesianSeriesPoints
 * turns each point model into a CartesianPointView, skipping groups whose y values are ranges. For
 * waterfall charts, WaterfallPlotView creates WaterfallSeriesGroup groups, each group creates
 * WaterfallPointView series, and each series picks a bullet or bar point per axis mode.
 * WaterfallChartPlot exposes the waterfall connector options from the plot's bar configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CartesianSeriesPoints : CartesianSeriesView2<ICartesianGroupView, INumberTextPointView>, ICartesianSeriesPoints, ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
    {
        public CartesianSeriesPoints(ICartesianGroupView a, ICartesianSeriesDataModel b) : base(a, b)
        {
        }

        /// <summary>
        /// Walks the model's points in order and appends every non-null view, so points rejected by
        /// CreatePointView leave no gap in the list.
        /// </summary>
        protected override void FillPointViews(System.Collections.Generic.List<INumberTextPointView> a, ICartesianSeriesDataModel b)
        {
            using (System.Collections.Generic.List<ICartesianPointDataModel>.Enumerator c = b.points().GetEnumerator())
            {
                while (c.MoveNext())
                {
                    ICartesianPointDataModel d = c.Current;
                    INumberTextPointView e = CreatePointView(this, d);
                    if (e != null)
                    {
                        System.Collections.Generic.List<INumberTextPointView> f = a;
                        INumberTextPointView[] g = new INumberTextPointView[ChartDataLoader.GetIntValue(1)];
                        g[ChartDataLoader.GetIntValue(0)] = e;
                        // Push takes an array of items; here it holds just the one new view.
                        ArrayExtensions.Push(f, g);
                    }
                }
            }
        }

        protected override INumberTextPointView CreatePointView(ICartesianSeriesView a, ICartesianPointDataModel b)
        {
            IValueEncoding c = b._group()._yValueDefinition();
            // Range y encodings are not supported by number-text points, so null is returned and
            // FillPointViews drops the point.
            var d = ((!(c is IRangeValueEncoding) ? 0 : 1) != 0 ? (IRangeValueEncoding) (object) c : null);
            if (d != null)
            {
                return null;
            }

            // The new view's index is the series' current point-view count at creation time.
            return new CartesianPointView(a, b, a._getCartesianPointViews().Count, null);
        }
    }

    internal class WaterfallSeriesGroup : PieLabelViewFactory
    {
        public WaterfallSeriesGroup(ICartesianPlotView a, ICartesianGroupDataModel b) : base(a, b)
        {
        }

        /// <summary>
        /// The series index is not used; every series in the group becomes a WaterfallPointView.
        /// </summary>
        protected override IBarClusterView CreateSeriesView(ICartesianSeriesDataModel a, int b)
        {
            return new WaterfallPointView(this, a);
        }
    }

    internal class WaterfallPlotView<T0> : BarChartView<T0>, IWaterfallPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where T0 : IPlotAreaView
    {
        public WaterfallPlotView(T0 a, IWaterfallPlotDefinition b, ICartesianPlotDataModel c) : base(a, b, c)
        {
        }

        protected override ICartesianGroupView CreateGroupView(ICartesianGroupDataModel a, int b)
        {
            return new WaterfallSeriesGroup(this, a);
        }

        public IWaterfallPlotDefinition _getWaterfallPlotDefinition()
        {
            return (object) _getDefinition() as IWaterfallPlotDefinition;
        }

        /// <summary>
        /// Bars are rectangular only for the axis mode matching the loader value; other modes
        /// report false.
        /// </summary>
        public override bool _isRectangleBar()
        {
            return (int) GetAxisMode() == ChartDataLoader.GetIntValue(0);
        }
    }

    internal class WaterfallPointView : BarSeriesView
    {
        public WaterfallPointView(ICartesianGroupView a, ICartesianSeriesDataModel b) : base(a, b)
        {
        }

        protected override IStackPointView CreatePointView(ICartesianSeriesView a, ICartesianPointDataModel b)
        {
            GrapeCity.DataVisualization.Options.AxisMode c = GetAxisMode();
            // Two axis modes produce bullet points through _buildBullet; any other mode produces
            // regular bar points.
            if ((int) c == ChartDataLoader.GetIntValue(3) || (int) c == ChartDataLoader.GetIntValue(1))
            {
                return _buildBullet(a, b);
            }

            return _buildBarPoint(a, b);
        }
    }

    internal partial class WaterfallChartPlot<T0> : WaterfallPlotDefinition<T0>, IWaterfallPlotDefinition, IAreaChartModel, ICartesianPlotDefinition, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where T0 : IPlotDefinition
    {
        /// <summary>
        /// Reads config.bar.waterfall from the plot option, so it depends on that chain being
        /// populated.
        /// </summary>
        public IConnectorSettings _getWaterfallOption()
        {
            return _plotOption.config.bar.waterfall;
        }
    }
}
