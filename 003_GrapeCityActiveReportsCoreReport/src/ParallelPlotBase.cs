/*
 * Base for parallel plots that splits the plot's encodings into value definitions and single-field
 * detail definitions and resolves a parallel plot configuration. The constructor builds the
 * definitions when encodings are given, or empty arrays when they are not. It then creates a
 * hover-order comparer and resolves the config. _isAvailable reports whether any value definition
 * exists, and the getters return the stored arrays and config directly.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ParallelPlotBase<T0, T1> : PlotBase<T0, T1>, IPlotDataModel, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where T0 : IPlotDefinition where T1 : IEncodingCollection
    {
        private IValueEncoding[] valueDefinitions = null;
        private ISingleFieldDetailEncoding[] detailDefinitions = null;
        private readonly string coordinateSystemType;
        private readonly ParallelPlotConfig parallelPlotConfig;
        private IOrderComparer<IView> visualViewOrderComparer;
        /// <summary>
        /// True only when at least one value definition exists; the unsigned comparison amounts to
        /// Length &gt; 0.
        /// </summary>
        public override bool _isAvailable()
        {
            if ((this.valueDefinitions != null))
            {
                return ((uint)(this.valueDefinitions.Length)) > ((uint)0);
            }
            return false;
        }
        public ParallelPlotBase(T0 definition, ISchema schema, PlotOption2 option, string coordinateSystemType, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, IEncodingsDefinitionBuilder<T1> encodingsBuilder, ILegendSymbolViewBuilder legendSymbolBuilder, ILegendAdopter legendAdopter) :
            base(definition, schema, option, viewBuilder, dataBuilder, encodingsBuilder, legendSymbolBuilder, legendAdopter)
        {
            this.coordinateSystemType = coordinateSystemType;
            // BuildDefinitions reads _encodingsDefinition, inherited from the base class. With no
            // encodings both arrays are empty rather than null, so _isAvailable returns false.
            if ((option.encodings != null))
            {
                BuildDefinitions();
            }
            else
            {
                valueDefinitions = new IValueEncoding[0];
                detailDefinitions = new ISingleFieldDetailEncoding[0];
            }
            _visualViewOrderComparer = CreateComparer();
            // Resolved from _plotConfigOption and may be null, in which case
            // _getParallelPlotConfigOption returns null.
            parallelPlotConfig = GetParallelPlotConfig(_plotConfigOption);
        }
        public IOrderComparer<IView> _visualViewOrderComparer { get => visualViewOrderComparer; private set => visualViewOrderComparer = value; }
        public IValueEncoding[] _getValueDefinitions()
        {
            return valueDefinitions;
        }
        public ISingleFieldDetailEncoding[] _getDetailDefinitions()
        {
            return detailDefinitions;
        }
        public ICategoryEncoding2 _getCategoryEncodingDefinition()
        {
            ICategoryEncoding categoryEncoding = _encodingsDefinition._getCategoryEncodingDefinition();
            if ((categoryEncoding is ICategoryEncoding2))
            {
                // Returns null when the category encoding does not implement ICategoryEncoding2.
                return (ICategoryEncoding2)(object)categoryEncoding;
            }
            return null;
        }
        public ParallelPlotConfig _getParallelPlotConfigOption()
        {
            return parallelPlotConfig;
        }
        protected IOrderComparer<IView> CreateComparer()
        {
            return new HoverOrderComparer(this);
        }
        /// <summary>
        /// A typed ParallelPlotConfig is used as is. Otherwise the raw JSON option is wrapped in
        /// ParallelChartOptions only when it has one specific property, with strict mode passed on
        /// only from options that implement IStrictModeOption, and any other case yields null.
        /// </summary>
        private ParallelPlotConfig GetParallelPlotConfig(PlotConfigOption configOption)
        {
            if ((configOption is ParallelPlotConfig))
            {
                return (ParallelPlotConfig)(object)configOption;
            }
            if ((((configOption.option() != null) ? 1 : 0) != 0))
            {
                if (JsonElementReader.HasProperty((configOption.option()).Value, TextResources.DecodeText("", 61772)))
                {
                    bool? _strictMode;
                    if ((!(configOption is IStrictModeOption)))
                    {
                        _strictMode = null;
                    }
                    else
                    {
                        _strictMode = ((IStrictModeOption)configOption)._strictMode;
                    }
                    ParallelChartOptions chartOptions = new ParallelChartOptions(configOption.option(), _strictMode);
                    return chartOptions;
                }
            }
            return null;
        }
        protected void BuildDefinitions()
        {
            List<IValueEncoding> list = new List<IValueEncoding>();
            // Value encodings are copied in their given order; a null or empty array gives an
            // empty result.
            IEncodingCollection encodings = (IEncodingCollection)_encodingsDefinition;
            IValueEncoding[] valueEncodingDefinitions = encodings._valueEncodingDefinitions;
            if ((valueEncodingDefinitions != null) && (valueEncodingDefinitions.Length != 0))
            {
                foreach (IValueEncoding valueEncoding in valueEncodingDefinitions)
                {
                    ArrayExtensions.Push(list, valueEncoding);
                }
            }
            valueDefinitions = ArrayExtensions.toArray(list);
            List<ISingleFieldDetailEncoding> list2 = new List<ISingleFieldDetailEncoding>();
            if ((((encodings._detailEncodingDefinitions != null) ? 1 : 0) != 0))
            {
                if (((((encodings._detailEncodingDefinitions.Length != 0) ? 1 : 0) != 0)))
                {
                    IDetailEncoding[] detailEncodingDefinitions = encodings._detailEncodingDefinitions;
                    foreach (IDetailEncoding detailEncoding in detailEncodingDefinitions)
                    {
                        // Only single-field detail encodings are kept; any other kind of detail
                        // encoding is dropped silently.
                        if ((detailEncoding is ISingleFieldDetailEncoding))
                        {
                            ISingleFieldDetailEncoding singleFieldEncoding = (ISingleFieldDetailEncoding)detailEncoding;
                            ArrayExtensions.Push(list2, singleFieldEncoding);
                        }
                    }
                }
            }
            // Both arrays are rebuilt and replaced as a whole, so calling BuildDefinitions again
            // discards earlier results.
            detailDefinitions = ArrayExtensions.toArray(list2);
        }
        public override string _getDataModelType()
        {
            // Returns the same fixed data model type name regardless of instance state.
            return TextResources.DecodeText("", 60423);
        }
        public override string _getCoordinateSystemType()
        {
            // Echoes the coordinate system type given to the constructor.
            return coordinateSystemType;
        }
    }
}
