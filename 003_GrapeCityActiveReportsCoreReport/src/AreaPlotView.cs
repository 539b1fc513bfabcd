/*
 * Area-chart plot view that builds an area series view for each data group and labels points
 * directly. When the plot is stacked, it replaces the inherited null and NaN display settings with
 * a value from ChartDataLoader. Scale and outline adjustments from the base class run only when
 * symbols are shown.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AreaPlotView<T0, T1> : CartesianPlotView2<T0, ICartesianBaseLineOwner, ICartesianSeriesView, ICartesianPointView>, ISeriesHost, ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where T0 : IPlotAreaView where T1 : ICartesianBaseLineOwner
    {
        public AreaPlotView(T0 a, ICartesianPlotDefinition b, ICartesianPlotDataModel c) : base(a, b, c)
        {
        }

        /// <summary>
        /// The index b is not used; each group gets an AreaSeriesView hosted by this plot.
        /// </summary>
        protected override ICartesianBaseLineOwner CreateGroupView(ICartesianGroupDataModel a, int b)
        {
            return new AreaSeriesView<ISeriesHost>(this, a);
        }

        public override ILabelRenderer _getDataLabelsRender()
        {
            return new DirectLabelRenderer(this);
        }

        public override GrapeCity.DataVisualization.Options.ShowNulls _showNulls()
        {
            // Stacked plots take the mode from ChartDataLoader, and unstacked plots keep the
            // inherited setting.
            if (_isStack())
            {
                return (GrapeCity.DataVisualization.Options.ShowNulls)ChartDataLoader.GetIntValue(1);
            }
            return base._showNulls();
        }

        public override GrapeCity.DataVisualization.Options.ShowNulls _showNaNs()
        {
            // This follows the same rule as _showNulls, so nulls and NaNs are treated alike when
            // stacked.
            if (_isStack())
            {
                return (GrapeCity.DataVisualization.Options.ShowNulls)ChartDataLoader.GetIntValue(1);
            }
            return base._showNaNs();
        }

        protected override void ApplyScaleSettings()
        {
            // Without symbols, the base scale adjustment is skipped entirely.
            if (showSymbol())
            {
                base.ApplyScaleSettings();
            }
        }

        protected override IRectangle ExtendOutlineRectangle(IRectangle a)
        {
            // Without symbols, the rectangle is returned unchanged instead of going through the
            // base extension.
            if (showSymbol())
            {
                return base.ExtendOutlineRectangle(a);
            }
            return a;
        }
    }
}
