/*
 * A radial bar point for polar axes. It centres each bar's domain span on left + width with half a
 * bar width on either side, and it labels points through a PolarAngleResolver.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class PolarBarPoint : RadialBarPoint
    {
        public PolarBarPoint(ICartesianSeriesView baseDataModel, ICartesianPointDataModel dataModel, int indexInGroup, IInterfaceQuery parent, IPointStyleBuilder model) : base(baseDataModel, dataModel, indexInGroup, parent, model) { }
        
        protected override double ComputeMinDomain(double left, double width, double barWidth, double min)
        {
            // Example: left 2, width 3 and barWidth 1 give 4.5 here and 5.5 from ComputeMaxDomain.
            var b = left + width - barWidth * 0.5;
            return b;
        }

        protected override double ComputeMaxDomain(double left, double width, double barWidth, double min)
        {
            var b = left + width + barWidth * 0.5;
            return b;
        }

        public override ILabelView _createDataLabelView(DataLabelOptions2 labelOption)
        {
            // No label view is created when the point has no data label.
            var dataLabel = _dataLabel();
            if (dataLabel != null)
            {
                return new PolarAngleResolver(this, dataLabel, labelOption);
            }
            return null;
        }
    }
}
