/*
 * Holds a chart data point with one y value, taken from the y dimensions given to its base class.
 * Its value is the cached number read from that dimension. OnAfterInitialize selects the dimension
 * and caches its value, _setYValue updates both the cache and the dimension, and
 * _updateDimensionValue changes only the dimension. BindDataFields stores the dimension's raw
 * value in the point's Values dictionary under the field name of an aggregated or data-field y
 * encoding.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Rdl;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SingleSeriesPoint : CartesianSeriesBase, IValueDataPointModel, ICartesianPointDataModel, IDataPoint, IDataItemsHost, IInterfaceQuery
    {
        private IDimensionValue valueDimension;
        /// <summary>
        /// Cached copy returned by _value and _getValue. It is null when no dimension was found.
        /// </summary>
        private double? yValue;
        public SingleSeriesPoint(ICartesianPlotDataModel plot, ICartesianGroupDataModel group, ISlice slice, IDimensionValue xValue, List<IDimensionValue> yValues, IPointKeyProvider keyProvider, IValueStore<string, AggregateValue> aggregates = null) : base(plot, group, slice, xValue, yValues, keyProvider, aggregates)
        {
        }
        public override double? _value()
        {
            return this.yValue;
        }
        public AggregateValue value
        {
            get
            {
                return this.valueDimension.rawValue;
            }
        }
        public double? _getValue()
        {
            return this.yValue;
        }
        public void _setYValue(double? value)
        {
            this.yValue = value;
            if (this.valueDimension != null)
            {
                this.valueDimension._updatevalue(value);
            }
        }
        /// <summary>
        /// Leaves yValue as it was, so _value keeps returning the old cached number.
        /// </summary>
        public void _updateDimensionValue(double? value)
        {
            if (this.valueDimension != null)
            {
                this.valueDimension._updatevalue(value);
            }
        }
        protected override void OnAfterInitialize()
        {
            base.OnAfterInitialize();
            // Requires more y dimensions than GetIntValue(0). Otherwise the point has neither a
            // dimension nor a value.
            if (this._yValues().Count > ChartDataLoader.GetIntValue(0))
            {
                this.valueDimension = ArrayExtensions.Get(this._yValues(), ChartDataLoader.GetIntValue(0));
                this.yValue = this.valueDimension._value();
            }
            else
            {
                this.valueDimension = null;
                this.yValue = default(double?);
            }
        }
        protected override void BindDataFields()
        {
            base.BindDataFields();
            IValueEncoding encoding = this._group()._yValueDefinition();
            if (encoding != null)
            {
                // Without a dimension there is no raw value to store, so the binding is skipped.
                if (this.valueDimension != null)
                {
                    // The field name comes from whichever of the two encoding kinds applies. For
                    // any other encoding it stays null when passed to SetEntry.
                    string fieldName = null;
                    if (encoding is IAggregatedValueEncoding)
                    {
                        fieldName = (encoding as IAggregatedValueEncoding)._getDataFieldDefinition()._dataField._name;
                    }
                    else if (encoding is IXDataFieldEncoding)
                    {
                        fieldName = (encoding as IXDataFieldEncoding)._getDataFieldDefinition()._dataField._name;
                    }
                    DictionaryExtensions.SetEntry(this.Values(), fieldName, this.valueDimension.rawValue);
                }
            }
        }
    }
}
