/*
 * Turns a series encoding into a SizeLegendDefinition when the resolved legend type equals
 * ChartDataLoader.GetIntValue(1), the same lookup SizeLegendDefinition passes as its legend type.
 * The encoding's field, label, sort and aggregate feed the shared field, sort and aggregate
 * builders. Sizes come from the plugin config's arguments. queryInterface answers for the IPlugin
 * and LegendBuilderBase3 names only.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SizeLegendPlugin : LegendBuilderBase3, IPlugin
    {
        #region Implementation
        public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 seriesDefinition, IFieldLabel jsonSeries, IEncodingsDefinitionWritable forecolor, IPluginConfig jsonSeriesType)
        {
            // GetValueOrDefault turns an unresolved legend type into enum value 0 before the
            // comparison.
            if ((int)ResolveLegendType(jsonSeries).GetValueOrDefault() != ChartDataLoader.GetIntValue(1))
            {
                return null;
            }
            BinEncoding sizeLegend = jsonSeries as BinEncoding;
            IDataFieldDefinition fieldDefinition = NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(sizeLegend.field, seriesDefinition._dataSchema, sizeLegend.label);
            // The sort is built before the field check, so it is built even when the method then
            // returns null.
            ISortDefinition sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(sizeLegend.sort, seriesDefinition._dataSchema, sizeLegend.field, null);
            // A field that the builder cannot resolve against the data schema means no legend at
            // all.
            if (fieldDefinition == null)
            {
                return null;
            }
            IChartOption jsonEntity = jsonSeriesType?.arguments;
            bool? baseItemStrictMode = (jsonEntity is IStrictModeOption item) ? item._strictMode : (bool? )null;
            // Arguments that already are an ISizeRange are reused; otherwise SizeRangeOptions
            // wraps the raw option with the strict-mode flag.
            ISizeRange jsonItem = ((jsonEntity is ISizeRange jsonItem2) ? jsonItem2 : new SizeRangeOptions(jsonEntity?.option(), baseItemStrictMode));
            // The second argument of _toNonNullEnum is the aggregate used when the encoding gives
            // none.
            return new SizeLegendDefinition(series: seriesDefinition, colorField: fieldDefinition as INumberDataFieldDefinition, colorAggregate: EnumHelpers._toNonNullEnum<Aggregate>(sizeLegend.aggregate, ((Aggregate)ChartDataLoader.GetIntValue(0))), sortDefinition: sortDefinition, argumentsOption: jsonItem);
        }
        public string Name
        {
            get;
            private set;
        }
        public string Type
        {
            get;
            private set;
        }
        public double priority
        {
            get;
            private set;
        }
        public override IInterfaceQuery queryInterface(string plugin)
        {
            if (!(plugin == typeof(IPlugin).FullName || plugin == typeof(LegendBuilderBase3).FullName))
            {
                return null;
            }
            return this;
        }
        #endregion
        #region Constructors
        public SizeLegendPlugin()
        {
            Name = "DecAquaSizeLegendDefinition";
            priority = ChartDataLoader.GetDoubleValue(1);
            Type = "SizeLegendPolicy";
        }
        #endregion
        #region Fields
        public static readonly SizeLegendPlugin defaultPlugin = new SizeLegendPlugin();
        #endregion
    }
}
