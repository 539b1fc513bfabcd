/*
 * A needle overlay definition holding a LineOverlayOption2. It builds a
 * NeedleAnnotationOverlayView only when the option type matches a decoded constant and the plot
 * view is cartesian and not a text group view. In every other case it returns null. Legend items
 * come from a new AnnotationLegendBuilder on each call.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NeedleOverlayView : NeedleOverlayBase<LineOverlayOption2>
    {
        public NeedleOverlayView(IPlotDefinition2 coreChart, LineOverlayOption2 option) :
            base(coreChart, option)
        {
        }

        public LineOverlayOption2 _getNeedleOverlayOption()
        {
            return overlayOption;
        }

        /// <summary>
        /// A text group view is rejected even if it is also cartesian, because that check comes
        /// first.
        /// </summary>
        public override IOverlayViewBase _buildOverlayView(IPlotViewBase coreChart)
        {
            if (this._getNeedleOverlayOption().type == TextResources.DecodeText(";932:439;974:440", 63090))
            {
                if (!(coreChart is ITextGroupView))
                {
                    if (coreChart is ICartesianPlotView)
                    {
                        return new NeedleAnnotationOverlayView(coreChart as ICartesianPlotView, this);
                    }
                }
            }
            return null;
        }

        public override ILegendItemBuilder _getLegendItemsBuilder()
        {
            return new AnnotationLegendBuilder();
        }
    }

}
