/*
 * Builds views for annotation groups of type "text". It chooses the view from how pointPath parses
 * and from the kind of plot view. An expression path gives a cartesian text view; it needs a
 * cartesian plot view that is not a text-group view. A filter path gives a text-group view on
 * text-group plots, and otherwise a plain text annotation view on cartesian plots. Anything else
 * yields null. It also replaces the base legend builder with AnnotationLegendItemBuilder.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextOverlayDefinition : AnnotationOverlayDefinition<IAnnotationGroup>, IOverlayDefinition, ILegendOverlayHost, IPlotDefinitionHost, IAxisProvider, IChartPluginHost, IAnnotationDefinition, ITextGroupDefinition
    {
        public TextOverlayDefinition(IPlotDefinition2 plotDefinition, IAnnotationGroup option)
            : base(plotDefinition, option)
        {
        }

        public IAnnotationGroup _getTextGroupOverlayOption()
        {
            return overlayOption;
        }

        public override IOverlayViewBase _buildOverlayView(IPlotViewBase plotView)
        {
            IAnnotationGroup textGroupOverlayOption = _getTextGroupOverlayOption();
            // Groups of any type other than "text" never get a view here.
            if (textGroupOverlayOption.type == "text")
            {
                string pointPath = textGroupOverlayOption.pointPath;
                if (pointPath != null && pointPath != "")
                {
                    // The expression parse is tried before the filter parse, as in the base class.
                    if (ExpressionSourceBuilder._defaultBuilder._build(pointPath) != null)
                    {
                        if (!(plotView is ITextGroupView) && plotView is ICartesianPlotView)
                        {
                            return new CartesianTextAnnotationOverlayView(plotView as ICartesianPlotView, this);
                        }
                    }
                    else if (FilterParser._defaultBuilder._build(pointPath) != null)
                    {
                        // Text-group plot views are accepted here with no cartesian check, and
                        // this test runs before the cartesian one.
                        if (plotView is ITextGroupView)
                        {
                            return new TextGroupOverlayView(plotView, this);
                        }

                        // Reached for plot views that are not text-group views; any other view
                        // kind falls through to null.
                        if (plotView is ICartesianPlotView)
                        {
                            return new TextAnnotationOverlayView(plotView as ICartesianPlotView, this);
                        }
                    }
                }
            }

            return null;
        }

        public override ILegendItemBuilder _getLegendItemsBuilder()
        {
            return new AnnotationLegendItemBuilder();
        }
    }
}
