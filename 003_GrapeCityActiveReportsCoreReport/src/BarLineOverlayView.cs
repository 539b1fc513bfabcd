namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Bar Line Overlay View.
    /// </summary>
    internal class BarLineOverlayView :
        OverlayDefinitionBase<IStyledElement>,
        IBarLineOverlayOwner,
        IOverlayDefinition,
        IChartPluginHost,
        IAxisProvider,
        IPlotDefinitionHost
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="plotDefinition">Plot definition.</param>
        /// <param name="barLineOption">Bar line target plot option info.</param>
        public BarLineOverlayView(IPlotDefinition2 plotDefinition, IStyledElement barLineOption) : base(plotDefinition, barLineOption, EnumHelpers._toNonNullEnum(barLineOption.display, (global::GrapeCity.DataVisualization.Options.OverlayDisplay)ChartDataLoader.GetIntValue(0)))
        {
        }

        /// <summary>
        /// Bar Line Overlay Option.
        /// </summary>
        public IStyledElement _getBarLineOverlayOption()
        {
            return overlayOption;
        }

        /// <summary>
        /// Build plot element definition.
        /// </summary>
        /// <param name="targetPlotDefinition">The target plot definition.</param>
        /// <returns><para>BarLine overlay view.</para>
        /// <para>BarLine叠加视图。</para></returns>
        public override IOverlayViewBase _buildOverlayView(IPlotViewBase targetPlotDefinition)
        {
            if (overlayOption.type == TextResources.DecodeText("", 61550) && targetPlotDefinition is ICartesianPlotView && targetPlotDefinition is IBarSeriesView)
            {
                var annotation = targetPlotDefinition as IBarSeriesView;
                if (annotation._getCartesianPlotDataModel() is ICategoryPlotModel)
                {
                    return new BarLineOverlayView2(annotation, this);
                }
            }

            return null;
        }
    }
}
