/*
 * Builds per-axis detail encodings for a plot. PlotDefinitionHolder keeps the plot definition,
 * GroupEncodingDefinition adds a group kind and sort, and below it sit either a single-field
 * detail encoding or a multi-field slice encoding. DetailEncodingBuilder resolves one field per
 * axis and picks a subclass by group, while SortedDetailEncodingBuilder resolves every field part
 * into a slice. CompositeDetailEncodingBuilder runs its builders in list order on each axis and
 * keeps the first result.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Adds the group kind and a sort definition to the held plot definition. Both are set once in
    /// the constructor because the setters are private.
    /// </summary>
    internal class GroupEncodingDefinition : PlotDefinitionHolder, IDetailEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        private Group group;
        private ISortDefinition sortDefinition;
        public GroupEncodingDefinition(IPlotDefinition2 plotDefinition, Group group, ISortDefinition sortDefinition) : base(plotDefinition)
        {
            _group = group;
            _sortDefinition = sortDefinition;
        }
        public Group _group
        {
            get
            {
                return group;
            }
            private set
            {
                group = value;
            }
        }
        public ISortDefinition _sortDefinition
        {
            get
            {
                return sortDefinition;
            }
            private set
            {
                sortDefinition = value;
            }
        }
    }
    /// <summary>
    /// Treats its list of single-axis builders as a priority order; the list is stored as passed,
    /// not copied.
    /// </summary>
    internal class CompositeDetailEncodingBuilder : IDetailEncodingsBuilder
    {
        private readonly System.Collections.Generic.List<IDetailEncodingBuilder> builders;
        /// <summary>
        /// When true, only the first axis is encoded and the rest are ignored.
        /// </summary>
        private readonly bool containsNullFields;
        public CompositeDetailEncodingBuilder(System.Collections.Generic.List<IDetailEncodingBuilder> detailEncodingDefinitionBuilders, bool containsNullFields = false)
        {
            builders = detailEncodingDefinitionBuilders;
            this.containsNullFields = containsNullFields;
        }
        /// <summary>
        /// Returns the first non-null result among the builders and null if none accepts the axis
        /// or the list is empty. E.g. with [sorted, detail], an axis with a null field is rejected
        /// by both and gives null.
        /// </summary>
        protected IDetailEncoding BuildDetailEncoding(IPlotDefinition2 plotDefinition, IGroupSort axis)
        {
            foreach (IDetailEncodingBuilder defBuilder in builders)
            {
                IDetailEncoding detailEncDef = defBuilder._buildDetailEncodingDefinition(plotDefinition, axis);
                if (detailEncDef != null)
                    return detailEncDef;
            }
            return null;
        }
        /// <summary>
        /// Yields at most one encoding per axis and keeps axis order, skipping axes that no builder
        /// handles. With containsNullFields set, three axes still give at most one encoding, from
        /// axes[0]. Empty axes give an empty list in both modes.
        /// </summary>
        public virtual System.Collections.Generic.List<IDetailEncoding> _buildDetailEncodingDefinitions(IPlotDefinition2 plotDefinition, System.Collections.Generic.List<IGroupSort> axes)
        {
            var definitions = new System.Collections.Generic.List<IDetailEncoding>();

            if (containsNullFields)
            {
                if (axes.Count > 0)
                {
                    IDetailEncoding definition = BuildDetailEncoding(plotDefinition, axes[0]);
                    if (definition != null)
                        definitions.Add(definition);
                }
            }
            else
            {
                foreach (var axis in axes)
                {
                    var definition = BuildDetailEncoding(plotDefinition, axis);
                    if (definition != null)
                        definitions.Add(definition);
                }
            }

            return definitions;
        }
    }
    /// <summary>
    /// Multi-field detail encoding that holds every resolved field of the axis. Besides the
    /// inherited group sort it keeps a second sort for the data slice.
    /// </summary>
    internal class SliceEncodingDefinition : GroupEncodingDefinition, IMultiFieldDetailEncoding, IDetailEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        private System.Collections.Generic.List<IDataFieldDefinition> dataFieldDefinitions;
        private ISortDefinition dataSliceSortDefinition;
        public SliceEncodingDefinition(IPlotDefinition2 plotDefinition, System.Collections.Generic.List<IDataFieldDefinition> dataFieldDefinitions, Group group, ISortDefinition sortDefinition, ISortDefinition dataSliceSortDefinition) : base(plotDefinition, group, sortDefinition)
        {
            _dataFieldDefinitions = dataFieldDefinitions;
            _dataSliceSortDefinition = dataSliceSortDefinition;
        }
        public System.Collections.Generic.List<IDataFieldDefinition> _dataFieldDefinitions
        {
            get
            {
                return dataFieldDefinitions;
            }
            private set
            {
                dataFieldDefinitions = value;
            }
        }
        public ISortDefinition _dataSliceSortDefinition
        {
            get
            {
                return dataSliceSortDefinition;
            }
            private set
            {
                dataSliceSortDefinition = value;
            }
        }
    }
    internal class SortedDetailEncodingBuilder : IDetailEncodingBuilder
    {
        public IDetailEncoding _buildDetailEncodingDefinition(IPlotDefinition2 plotDefinition, IGroupSort axis)
        {
            IDetailEncoding detailEncodingDefinition = null;

            // An axis without a field produces no encoding, so a composite builder moves on to its
            // next builder.
            if (axis.@field != null)
            {
                var dataFieldDefinitions = new System.Collections.Generic.List<IDataFieldDefinition>();
                // Each separator-delimited part is resolved against the plot's data schema with no
                // label. Parts that do not resolve are dropped.
                foreach (var mapping in TemplateStringHelper._split(axis.@field, "<~~>"))
                {
                    var dataFieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(mapping, plotDefinition._dataSchema, null);
                    if (dataFieldDefinition != null)
                        dataFieldDefinitions.Add(dataFieldDefinition);
                }

                if (dataFieldDefinitions.Count > 0)
                {
                    // The sort is built against the first resolved field's name, not against the
                    // raw axis field string.
                    var sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(axis.sort, plotDefinition._dataSchema, dataFieldDefinitions[0]._dataField.Name);
                    ISortDefinition clusterSortDef = null;
                    ISortDefinition stackSortDef = null;

                    // The one sort goes into exactly one slot. When onlySortBeforeGrouping is
                    // false it becomes the group sort; otherwise it becomes the data-slice sort.
                    // The other slot stays null.
                    if (axis.onlySortBeforeGrouping == false)
                    {
                        stackSortDef = null;
                        clusterSortDef = sortDefinition;
                    }
                    else
                    {
                        clusterSortDef = null;
                        stackSortDef = sortDefinition;
                    }

                    // By argument position, clusterSortDef becomes the inherited group sort and
                    // stackSortDef becomes the data-slice sort.
                    detailEncodingDefinition = new SliceEncodingDefinition(plotDefinition, dataFieldDefinitions, axis.group, clusterSortDef, stackSortDef);
                }
            }

            return detailEncodingDefinition;
        }
        public static readonly SortedDetailEncodingBuilder _detailEncodingDefinitionBuilder = new SortedDetailEncodingBuilder();
    }
    /// <summary>
    /// Adds no state; only the type and its extra interface differ from DetailEncodingDefinition.
    /// The builder creates it for Group.Cluster.
    /// </summary>
    internal class ClusterEncodingDefinition : DetailEncodingDefinition, PassThroughDetailEncoding, ISingleFieldDetailEncoding, IDetailEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        public ClusterEncodingDefinition(IPlotDefinition2 plotDefinition, IDataFieldDefinition dataFieldDefinition, Group group, bool excludeNulls, ISortDefinition sortDefinition) : base(plotDefinition, dataFieldDefinition, group, excludeNulls, sortDefinition)
        {
        }
    }
    /// <summary>
    /// Adds no state. The builder creates it for Group.Mirror.
    /// </summary>
    internal class MirrorEncodingDefinition : DetailEncodingDefinition, MarkerDetailEncoding, ISingleFieldDetailEncoding, IDetailEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        public MirrorEncodingDefinition(IPlotDefinition2 plotDefinition, IDataFieldDefinition dataFieldDefinition, Group group, bool excludeNulls, ISortDefinition sortDefinition) : base(plotDefinition, dataFieldDefinition, group, excludeNulls, sortDefinition)
        {
        }
    }
    /// <summary>
    /// Single-field detail encoding with a flag for excluding nulls. DetailEncodingBuilder creates
    /// it directly for any group other than Cluster, Stack and Mirror, and those three derive from
    /// it.
    /// </summary>
    internal class DetailEncodingDefinition : GroupEncodingDefinition, ISingleFieldDetailEncoding, IDetailEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        private IDataFieldDefinition dataFieldDefinition;
        private bool excludeNulls;
        public DetailEncodingDefinition(IPlotDefinition2 plotDefinition, IDataFieldDefinition dataFieldDefinition, Group group, bool excludeNulls, ISortDefinition sortDefinition) : base(plotDefinition, group, sortDefinition)
        {
            _excludeNulls = excludeNulls;
            _dataFieldDefinition = dataFieldDefinition;
        }
        public IDataFieldDefinition _dataFieldDefinition
        {
            get
            {
                return dataFieldDefinition;
            }
            private set
            {
                dataFieldDefinition = value;
            }
        }
        public bool _excludeNulls
        {
            get
            {
                return excludeNulls;
            }
            private set
            {
                excludeNulls = value;
            }
        }
    }
    internal class DetailEncodingBuilder : IDetailEncodingBuilder
    {
        public IDetailEncoding _buildDetailEncodingDefinition(IPlotDefinition2 plotDefinition, IGroupSort axis)
        {
            IDetailEncoding detailEncodingDefinition = null;

            if (axis.@field != null)
            {
                var axisSort = axis.sort;
                var mappings = TemplateStringHelper._split(axis.@field, "<~~>");
                // Unlike the sorted builder, this builds the sort from the whole raw field string,
                // before checking that any part resolves.
                ISortDefinition sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(axisSort, plotDefinition._dataSchema, axis.@field);
                var labels = axis.label != null ? StringExtensions.split(axis.label, "<~~>") : new System.Collections.Generic.List<string>();
                // Only the first field part and the first label are used; any further parts are
                // ignored.
                if (mappings.Count > 0)
                {
                    IDataFieldDefinition dataFieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(mappings[0], plotDefinition._dataSchema, labels.Count > 0 ? labels[0] : null);
                    if (dataFieldDefinition != null)
                    {
                        // The group value selects the concrete type, and every variant gets the
                        // same arguments. E.g. Group.Stack yields a StackEncodingDefinition, and
                        // an unlisted group yields the plain DetailEncodingDefinition.
                        switch (axis.group)
                        {
                            case Group.Cluster:
                                detailEncodingDefinition = new ClusterEncodingDefinition(plotDefinition, dataFieldDefinition, axis.group, axis.excludeNulls, sortDefinition);
                                break;
                            case Group.Stack:
                                detailEncodingDefinition = new StackEncodingDefinition(plotDefinition, dataFieldDefinition, axis.group, axis.excludeNulls, sortDefinition);
                                break;
                            case Group.Mirror:
                                detailEncodingDefinition = new MirrorEncodingDefinition(plotDefinition, dataFieldDefinition, axis.group, axis.excludeNulls, sortDefinition);
                                break;
                            default:
                                detailEncodingDefinition = new DetailEncodingDefinition(plotDefinition, dataFieldDefinition, axis.group, axis.excludeNulls, sortDefinition);
                                break;
                        }
                    }
                }
            }

            return detailEncodingDefinition;
        }
        public static readonly DetailEncodingBuilder _detailEncodingDefinitionBuilder = new DetailEncodingBuilder();
    }
    /// <summary>
    /// Adds no state. The builder creates it for Group.Stack.
    /// </summary>
    internal class StackEncodingDefinition : DetailEncodingDefinition, DetailDefinition, ISingleFieldDetailEncoding, IDetailEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        public StackEncodingDefinition(IPlotDefinition2 plotDefinition, IDataFieldDefinition dataFieldDefinition, Group group, bool excludeNulls, ISortDefinition sortDefinition) : base(plotDefinition, dataFieldDefinition, group, excludeNulls, sortDefinition)
        {
        }
    }
    /// <summary>
    /// Root of the encoding hierarchy. It stores the plot definition given at construction and
    /// returns that same reference.
    /// </summary>
    internal class PlotDefinitionHolder : EncodingDefinition, IPlotDefinitionHost
    {
        protected readonly IPlotDefinition2 plotDefinition;
        public PlotDefinitionHolder(IPlotDefinition2 plotDefinition)
        {
            this.plotDefinition = plotDefinition;
        }
        public IPlotDefinition2 _getPlotDefinition()
        {
            return plotDefinition;
        }
    }
}
