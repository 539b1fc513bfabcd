namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Where a multi-functional data label attaches: a pie or donut slice places it by the option's placement and
    // position; a symbol, other cartesian or nested chart point attaches it at the point.
    internal static class LabelAttachmentBuilder
    {
        public static IAttachmentAgentFactory _build(IChartPointView point, IMultiFunctionalDataLabelOption option)
        {
            if (point is IDonutBarPointView pie)
            {
                return new AttachmentAgentManager(new AttachmentAgent[] { new DonutAnnotationAttachment(pie, option.placement, option.position) });
            }
            if (point is ISymbolPointView symbol)
            {
                return new AttachmentAgentManager(new AttachmentAgent[] { new OverlayAttachmentProvider(symbol), new PointAttachmentInfoProvider<ISymbolPointView>(symbol) });
            }
            if (point is ICartesianPointView cartesian)
            {
                return new AttachmentAgentManager(new AttachmentAgent[] { new PointAttachmentInfoProvider<ICartesianPointView>(cartesian) });
            }
            if (point is IPointView nested)
            {
                return new AttachmentAgentManager(new AttachmentAgent[] { new NestedChartSeriesPointAttachmentInfoProvider(nested) });
            }
            return null;
        }
    }
}
