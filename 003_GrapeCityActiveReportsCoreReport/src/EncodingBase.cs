/*
 * Abstract base for value encodings that keeps the plot definition through PlotDefinitionHolder,
 * plus the null-exclusion flag and an optional sort, and leaves subclasses to supply the
 * identifier and label.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal abstract class EncodingBase : PlotDefinitionHolder, IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost {
        public abstract string _getIdentifier();

        public abstract string _getLabel();

        public EncodingBase(IPlotDefinition2 plotDefinition, bool excludeNulls, ISortDefinition sortDefinition) : base(plotDefinition) {
            _excludeNulls = excludeNulls;
            _sortDefinition = sortDefinition;
        }

        public bool _excludeNulls { get; private set; }

        public ISortDefinition _sortDefinition { get; private set; }
    }
}
