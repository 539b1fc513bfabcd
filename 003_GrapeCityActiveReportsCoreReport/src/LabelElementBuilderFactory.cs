namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Builds the label element of a multi-functional data label: joined to its point by the option's connecting line,
    // turned by its angles and moved by its offset.
    internal static class LabelElementBuilderFactory
    {
        public static Builder _getBuilder(IChartPointView point, IMultiFunctionalDataLabelOption option)
        {
            return new Builder(point, option);
        }

        internal class Builder
        {
            private readonly IChartPointView point;
            private readonly IMultiFunctionalDataLabelOption option;

            public Builder(IChartPointView point, IMultiFunctionalDataLabelOption option)
            {
                this.point = point;
                this.option = option;
            }

            public ChartLabelElement _build()
            {
                var label = new ChartLabelElement(point, option.connectingLineStyle);
                label.rotate = option.angle;
                label.relativeRotate = option.relativeAngle;
                var offset = ChartGeometryHelpers._parseCoordinateValue(option.offset);
                if (offset != null)
                {
                    label.xOffset = offset.X;
                    label.yOffset = offset.Y;
                }
                return label;
            }
        }
    }
}
