/*
 * A bar point for range-encoded y values. It exposes the point's lower and upper aggregate values
 * and returns itself for the "range" interface query, passing every other name to the base point.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class RangeBarPoint : RotatedLayoutContext, IRangePoint, IDataPointValue, IChartItem, IElementView, IChartBinding, IInterfaceQuery
    {
        public RangeBarPoint(ICartesianSeriesView baseDataModel, IRangeDataPointModel dataModel, int indexInGroup, IInterfaceQuery parent, IPointStyleBuilder model) : base(baseDataModel, dataModel, indexInGroup, parent, model) { }
        /// <summary>
        /// Casts the stored model back to a range model. If the cast fails, lower and upper both
        /// return null.
        /// </summary>
        protected IRangeDataPointModel mySingleValues()
        {
            return model as IRangeDataPointModel;
        }
        public AggregateValue lower
        {
            get
            {
                var t = mySingleValues();
                if (t != null)
                {
                    return t.lower;
                }
                return null;
            }
        }
        public AggregateValue upper
        {
            get
            {
                var t = mySingleValues();
                if (t != null)
                {
                    return t.upper;
                }
                return null;
            }
        }
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == "range")
            {
                return this;
            }
            return base.queryInterface(name);
        }
    }
}
