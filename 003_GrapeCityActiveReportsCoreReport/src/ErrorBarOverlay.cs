/*
 * Defines the error bar overlay, which wraps an error bar option and sets the display to
 * ForeGround when the option leaves it unset. It builds a view only when the option's type check
 * passes, the plot view is a cartesian plot view and not a text group view, and
 * ErrorBarModelBuilder produces data.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ErrorBarOverlay : OverlayDefinitionBase<IErrorBarConfig>, IErrorBarOverlayOwner
    {
        public ErrorBarOverlay(IPlotDefinition2 overlay, IErrorBarConfig fx) : base(overlay, fx, EnumHelpers._toNonNullEnum<OverlayDisplay>(fx.display, OverlayDisplay.ForeGround)) { }
        public IErrorBarConfig _getErrorBarOption()
        {
            return this.overlayOption;
        }
        public override IOverlayViewBase _buildOverlayView(IPlotViewBase items)
        {
            if (this.overlayOption.type != "")
            {
                return null;
            }
            if ((items is ITextGroupView))
            {
                return null;
            }
            if (!(items is ICartesianPlotView))
            {
                return null;
            }
            var seriesView = (ICartesianPlotView)items;
            var barViewCtorArgumentsCollector = new ErrorBarModelBuilder(this);
            var processedData = barViewCtorArgumentsCollector.build();
            // If the builder returns no model, there is no view, and this overlay adds nothing to
            // the plot.
            if (processedData == null)
            {
                return null;
            }
            return new ErrorBarOverlayView(seriesView, processedData, this);
        }
    }
}
