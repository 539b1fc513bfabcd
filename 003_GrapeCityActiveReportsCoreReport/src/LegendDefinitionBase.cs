/*
 * Base for every legend definition. It holds the legend type, visual type, label, format and sort
 * definition, all fixed at construction, with the plot definition as owner. On first use it looks
 * up the legend option through the owner's pick policy and caches it. It also supplies the default
 * merge rule that subclasses narrow, while subclasses choose the data model through
 * _createDataModel.
 */
using System;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    internal abstract class LegendDefinitionBase : ChartElement<IPlotDefinition2>, ILegendDefinition
    {        
        /// <summary>
        /// Null until _getLegendOption first runs.
        /// </summary>
        private LegendOption3 legendOption;

        private LegendType legendType;

        private GrapeCity.DataVisualization.Chart.LegendVisualType legendVisualType;

        private String label;

        private String format;

        private ISortDefinition sortDefinition;

        public abstract ILegend _createDataModel();

        /// <summary>
        /// The format defaults to null when the caller resolves none.
        /// </summary>
        public LegendDefinitionBase(IPlotDefinition2 plotDefinition, LegendType legendType, GrapeCity.DataVisualization.Chart.LegendVisualType legendVisualType, String label, ISortDefinition sortDefinition,
          String format = null) : base(plotDefinition)
        {            
            _legendType = legendType;
            _legendVisualType = legendVisualType;
            _label = label;
            _sortDefinition = sortDefinition;
            _format = format;
        }

        public LegendType _legendType
        {
            get { return legendType; }
            private set { legendType = value; }
        }

        public GrapeCity.DataVisualization.Chart.LegendVisualType _legendVisualType
        {
            get { return legendVisualType; }
            private set { legendVisualType = value; }
        }

        public String _label
        {
            get { return label; }
            private set { label = value; }
        }

        public String _format
        {
            get { return format; }
            private set { format = value; }
        }

        public ISortDefinition _sortDefinition
        {
            get { return sortDefinition; }
            private set { sortDefinition = value; }
        }

        public LegendOption3 _getLegendOption()
        {            
            // The lookup runs only once; afterwards the cached option is returned even if the
            // policy would now answer differently.
            if (legendOption == null)
            {                
                legendOption = owner
                ._getLegendOptionPickPolicy()._findLegendOption(owner, _legendType);
                if (legendOption == null)
                {
                    // Fallback so callers never receive null; it is cached too, so the policy is
                    // not asked again.
                    legendOption = new LegendOption(null, null);
                }
            }
            return legendOption;
        }

        /// <summary>
        /// Default rule: two definitions merge when they are the same object, or when both belong
        /// to the same plot definition and the other is also a LegendDefinitionBase; legend type,
        /// field and aggregate are not compared here.
        /// </summary>
        public virtual Boolean _canMergeWith(ILegendDescriptor other)
        {
            if (this == other)
            {
                return true;
            }
            // Legends from different plots never merge.
            if (owner != other._getPlotDefinition())
            {
                return false;
            }
            var definition = other as LegendDefinitionBase;
            if (definition != null)
            {
                return true;
            }
            return false;
        }

        public IPlotDefinition2 _getPlotDefinition()
        {
            return owner;
        }
    }
}
