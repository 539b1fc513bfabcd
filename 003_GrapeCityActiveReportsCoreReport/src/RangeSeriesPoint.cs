/*
 * Holds a chart data point that has a lower and an upper value, each taken from one of the y
 * dimensions given to its base class, and reports the span between them as its single value.
 * OnAfterInitialize picks the two dimensions and caches their numbers. The setters then keep each
 * cached number and its dimension in step, while the _update methods change only the dimension.
 * BindDataFields copies the raw values of both dimensions into the point's Values dictionary under
 * the field names that the group's range encoding supplies.
 */
using GrapeCity.ActiveReports.Core.Rdl;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RangeSeriesPoint : CartesianSeriesBase, IRangeDataPointModel, ICartesianPointDataModel, IDataPoint, IDataItemsHost, IInterfaceQuery
    {
        /// <summary>
        /// Set in OnAfterInitialize and null when too few y dimensions were supplied.
        /// </summary>
        private IDimensionValue lowerDimension;
        private IDimensionValue upperDimension;
        /// <summary>
        /// Cached numbers read from the dimensions. They can drift from the dimensions after an
        /// _update call, which changes only the dimension.
        /// </summary>
        private double? lowerValue;
        private double? upperValue;
        public AggregateValue lower
        {
            get
            {
                return this.lowerDimension.rawValue;
            }
        }
        public AggregateValue upper
        {
            get
            {
                return this.upperDimension.rawValue;
            }
        }
        public override double? _value()
        {
            // A missing bound falls back to ChartDataLoader.GetDoubleValue(0), so a span is
            // returned even when one or both ends are unknown.
            double upperNumber = this.upperValue.HasValue ? this.upperValue.Value : ChartDataLoader.GetDoubleValue(0);
            double lowerNumber = this.lowerValue.HasValue ? this.lowerValue.Value : ChartDataLoader.GetDoubleValue(0);
            return upperNumber - lowerNumber;
        }
        public double? _getLower()
        {
            return this.lowerValue;
        }
        /// <summary>
        /// Updates the cache and, when a dimension exists, pushes the same value into it so that
        /// both stay consistent.
        /// </summary>
        public void _setLower(double? value)
        {
            this.lowerValue = value;
            if (this.lowerDimension != null)
            {
                this.lowerDimension._updatevalue(value);
            }
        }
        public double? _getUpper()
        {
            return this.upperValue;
        }
        public void _setUpper(double? value)
        {
            this.upperValue = value;
            if (this.upperDimension != null)
            {
                this.upperDimension._updatevalue(value);
            }
        }
        /// <summary>
        /// Unlike _setUpper, this leaves upperValue untouched, so _value and _getUpper keep
        /// returning the previously cached number.
        /// </summary>
        public void _updateUpperDimensionValue(double? value)
        {
            if (this.upperDimension != null)
            {
                this.upperDimension._updatevalue(value);
            }
        }
        public void _updateLowerDimensionValue(double? value)
        {
            if (this.lowerDimension != null)
            {
                this.lowerDimension._updatevalue(value);
            }
        }
        protected override void OnAfterInitialize()
        {
            base.OnAfterInitialize();
            // A range needs more y dimensions than the count from GetIntValue(1). Otherwise both
            // ends and their cached values are cleared.
            if (this._yValues().Count > ChartDataLoader.GetIntValue(1))
            {
                this.lowerDimension = ArrayExtensions.Get(this._yValues(), ChartDataLoader.GetIntValue(0));
                this.upperDimension = ArrayExtensions.Get(this._yValues(), ChartDataLoader.GetIntValue(1));
                this.lowerValue = this.lowerDimension._value();
                this.upperValue = this.upperDimension._value();
            }
            else
            {
                this.lowerDimension = null;
                this.upperDimension = null;
                this.lowerValue = default(double?);
                this.upperValue = default(double?);
            }
        }
        protected override void BindDataFields()
        {
            base.BindDataFields();
            // Without a y encoding there are no field names to bind, so nothing beyond the base
            // entries is added.
            IValueEncoding encoding = this._group()._yValueDefinition();
            if (encoding == null)
            {
                return;
            }
            // Only a range encoding supplies lower and upper field names. Any other encoding adds
            // nothing here.
            IRangeValueEncoding rangeEncoding = encoding as IRangeValueEncoding;
            if (rangeEncoding != null)
            {
                Dictionary<string, AggregateValue> values = this.Values();
                // Reads the raw values of both dimensions found in OnAfterInitialize and stores
                // them under the encoding's data field names.
                DictionaryExtensions.SetEntry(values, rangeEncoding._lowerFieldDefinition._dataField._name, this.lowerDimension.rawValue);
                DictionaryExtensions.SetEntry(values, rangeEncoding._upperFieldDefinition._dataField._name, this.upperDimension.rawValue);
            }
        }
        public RangeSeriesPoint(ICartesianPlotDataModel plot, ICartesianGroupDataModel group, ISlice slice, IDimensionValue xValue, List<IDimensionValue> yValues, IPointKeyProvider keyProvider, IValueStore<string, AggregateValue> aggregates = null) : base(plot, group, slice, xValue, yValues, keyProvider, aggregates)
        {
        }
    }
}
