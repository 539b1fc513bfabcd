/*
 * Holds the encodings of a hierarchical plot. The abstract plot base starts from empty encodings
 * and can then cache its first value encoding and first detail encoding. The container is the
 * writable form that EncodingDefinitionBuilder fills and then copies into a finished
 * EncodingDefinitions.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// Base of a hierarchical plot definition.
  /// </summary>
  internal abstract partial class EncodingsDefinitionBase<T> : PlotBase<T, IEncodingsDefinition3>, IHierarchicalPlotDefinition, IPlotDefinition2,
      IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
      where T : IPlotDefinition
  {
    /// <summary>
    /// Both cached encodings stay null until ApplyDefinitions finds a first entry of the matching
    /// interface type.
    /// </summary>
    private IAggregatedValueEncoding valueDefinition;
    private IMultiFieldDetailEncoding detailDefinition;

    public IAggregatedValueEncoding _valueDefinition() => valueDefinition;

    public IMultiFieldDetailEncoding _detailDefinition() => detailDefinition;

    /// <summary>
    /// Creates new encodingsDefinition object.
    /// </summary>
    /// <returns>New encodingsDefinition object.</returns>
    protected override IEncodingsDefinition3 CreateEncodingsDefinition() =>
      new EncodingDefinitions(new List<IDetailEncoding>(), new List<IValueEncoding>(), null, null, null, null, null, new List<IAggregatedFieldEncoding>(), new List<IAggregatedFieldEncoding>());

        /// <summary>
        /// Takes the value and detail definitions from the first encodings.
        /// </summary>
        protected void ApplyDefinitions()
        {
            // Must run after the base has set the encodings. Only index 0 of each list is read,
            // and an entry of another type leaves the previously cached value in place.
            IEncodingsDefinition3 encodingsDefinition = _encodingsDefinition;
            if (encodingsDefinition._valueEncodingDefinitions != null)
                if (encodingsDefinition._valueEncodingDefinitions.Count > 0)
                {
                    IValueEncoding valueEncodingDefinition = encodingsDefinition._valueEncodingDefinitions[0];
                    if (valueEncodingDefinition is IAggregatedValueEncoding) valueDefinition = valueEncodingDefinition as IAggregatedValueEncoding;
                }
            if (encodingsDefinition._detailEncodingDefinitions != null)
                if (encodingsDefinition._detailEncodingDefinitions.Count > 0)
                {
                    IDetailEncoding detailEncodingDefinition = encodingsDefinition._detailEncodingDefinitions[0];
                    if (detailEncodingDefinition is IMultiFieldDetailEncoding) detailDefinition = detailEncodingDefinition as IMultiFieldDetailEncoding;
                }
        }

        public override string _getDataModelType() => "";
  }

  /// <summary>
  /// Writable encodings of a hierarchical plot.
  /// </summary>
  internal class EncodingDefinitionContainer : EncodingSettings, IEncodingsDefinitionWritable2, IEncodingsDefinitionWritable
  {
    private List<IDetailEncoding> detailEncodingDefinitions;
    private List<IValueEncoding> valueEncodingDefinitions;

    /// <summary>
    /// Creates default object.
    /// </summary>
    public EncodingDefinitionContainer()
    {
      // Both lists start empty so that readers never see null before AssignEncodings replaces them
      // with the built lists.
      _detailEncodingDefinitions = new List<IDetailEncoding>();
      _valueEncodingDefinitions = new List<IValueEncoding>();
    }

        public List<IDetailEncoding> _detailEncodingDefinitions
        { get => detailEncodingDefinitions; set => detailEncodingDefinitions = value; }

        public List<IValueEncoding> _valueEncodingDefinitions
        { get => valueEncodingDefinitions; set => valueEncodingDefinitions = value; }
    }
}
