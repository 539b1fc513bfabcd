/*
 * Builds encoding definitions through the base builder but turns off shape and size legends, since
 * both legend hooks return null.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
  internal class EmptyShapeFactory : EncodingDefinitionsBuilder {
    /// <summary>
    /// Both builders default to null and are passed unchanged to the base constructor.
    /// </summary>
    public EmptyShapeFactory(ICategoryEncodingBuilder<ICategoryEncoding2> categoryBuilder = null, IDetailEncodingsBuilder detailBuilder = null) : base(categoryBuilder, detailBuilder) {
    }
    protected override ILegendDefinition BuildShapeEncodingLegend(IPlotDefinition2 definition, AggregateEncoding encoding, IMutableEncodingCollection encodings) {
      return null;
    }
    protected override ILegendDefinition BuildSizeEncodingLegend(IPlotDefinition2 definition, BinEncoding encoding, IMutableEncodingCollection encodings) {
      return null;
    }
  }
}
