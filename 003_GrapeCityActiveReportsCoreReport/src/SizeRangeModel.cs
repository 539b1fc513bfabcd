/*
 * Legend model that maps a point's aggregated value to a size between _minSize and _maxSize.
 * SizeRangeUpdater, created through CreateInitializer, fills _minValue and _maxValue. Until both
 * are set, or while they are equal, every point gets _minSize.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SizeRangeModel : LegendBase<IArgumentsOptionHolder>, ILegend, ISizeLegend
    {
        #region Implementation
        protected override ILegendInitializer CreateInitializer()
        {
            return new SizeRangeUpdater(this, definition);
        }

        public System.Nullable<double> _getSizeByPoint(IChartPointView point)
        {
            // The equality check keeps scaleTotal from being zero in the division below.
            if (_minValue == null || _maxValue == null || (_minValue == _maxValue))
            {
                return _minSize;
            }
            if (definition != null)
            {
                System.Nullable<double> values = (System.Nullable<double>)point._getAggregateValue(definition._getFieldDefinition()._dataField, definition._aggregate);
                // Points with no value or a NaN value fall back to the smallest size instead of
                // spreading NaN.
                if (values == null)
                {
                    return _minSize;
                }
                if (double.IsNaN(values.Value))
                {
                    return _minSize;
                }
                System.Nullable<double> offset = values - _minValue;
                System.Nullable<double> scaleTotal = _maxValue - _minValue;
                // The value's position t = offset/scaleTotal is raised to the power from
                // GetDoubleValue(29) and then stretched onto the size span. For example, with
                // values 10..30, a value of 20 and sizes 4..12, t is 0.5, giving 0.5^e*8+4, which
                // is 8 if e were 1.
                return (MathHelper.pow(offset / scaleTotal, ChartDataLoader.GetDoubleValue(29)) * (_maxSize - _minSize)) + _minSize;
            }
            // Without a definition there is no field to read, so the smallest size is returned.
            return _minSize;
        }
        #endregion
        #region Properties
        public System.Nullable<double> _minValue
        {
            get;
            set;
        }

        public System.Nullable<double> _maxValue
        {
            get;
            set;
        }

        public double _minSize
        {
            get;
            private set;
        }

        public double _maxSize
        {
            get;
            private set;
        }
        #endregion
        #region Constructors
        public SizeRangeModel(IArgumentsOptionHolder dataModel, double minSize, double maxSize) : base(dataModel)
        {
            _minSize = minSize;
            _maxSize = maxSize;
        }
        #endregion
    }
}
