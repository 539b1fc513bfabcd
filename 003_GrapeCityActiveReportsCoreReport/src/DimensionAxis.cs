/*
 * Tracks the dimensions plotted along one chart axis and answers lookups against them. Dimensions
 * are added with _applyDimension and merged on first read by a merge policy built from the plugin
 * configs. The merge result and the min/max domain are cached until the dimension list changes.
 * Overlay ranges and hierarchical dimensions are kept in separate lists. Value, key, token and
 * format lookups walk the merged dimensions from last to first and return the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Holds raw and merged dimension lists plus lazily computed ranges, so reads stay cheap
    /// between changes to the dimension set.
    /// </summary>
    internal class DimensionAxis : IDimensionAxis
    {
        /// <summary>
        /// Dimensions in the order they were applied, without duplicates. This is the input to
        /// merging and to scale-type resolution.
        /// </summary>
        private List<IDimension> _dimensions;
        /// <summary>
        /// Consulted only by _getTokenValue, after the merged dimensions. These never take part in
        /// merging or in the domain.
        /// </summary>
        private List<IDimension> _hierarchicalDimensions;
        /// <summary>
        /// Ranges contributed from outside, combined by _getOverlayDomain. They are independent of
        /// the dimensions' own domain.
        /// </summary>
        private List<IScaleRange> _overlayDomains;
        /// <summary>
        /// Searched by data field name in _getTokenValue to pick the aggregate for a token.
        /// </summary>
        private readonly List<IAggregatedFieldEncoding> _seriesMappings;
        /// <summary>
        /// When set, this overrides ResolveScaleType entirely.
        /// </summary>
        private readonly ValueScaleType? _valueScaleType;
        private readonly List<IPluginConfig> _pluginConfigs;
        private readonly PluginCollection _plugins;

        /// <summary>
        /// Null means stale. _getDomain refills it, and both _applyDimension and _reset clear it.
        /// </summary>
        private IScaleRange _domain;
        /// <summary>
        /// Null means stale. It is cleared by _applyOverlayDomain and refilled by
        /// _getOverlayDomain.
        /// </summary>
        private IScaleRange _overlayDomain;
        /// <summary>
        /// Null forces _getDimensions to run the merge policy again.
        /// </summary>
        private List<IDimension> _mergedDimensions;

        public DimensionAxis(List<IAggregatedFieldEncoding> seriesMappings, List<IPluginConfig> pluginConfigs, PluginCollection plugins, ValueScaleType? valueScaleType = null)
        {
            _dimensions = new List<IDimension>();
            _seriesMappings = seriesMappings;
            _pluginConfigs = pluginConfigs;
            _plugins = plugins;
            _valueScaleType = valueScaleType;
            _domain = null;
            _hierarchicalDimensions = new List<IDimension>();

            _overlayDomains = new List<IScaleRange>();
            _overlayDomain = null;
            _mergedDimensions = null;
        }

        /// <summary>
        /// Lets each dimension vote with its default scale type, with precedence Nominal over
        /// Number over Date over Unknown. For example, one Number and one Date dimension give
        /// Number, and only Unknown dimensions give Unknown. An empty list, or one where every
        /// dimension is skipped, falls through to Nominal.
        /// </summary>
        protected ValueScaleType ResolveScaleType(List<IDimension> dimensions)
        {
            bool HasNominalDictionoryOrderAttribute = false,
                HasNumberDictionoryOrderAttribute = false,
                HasDateDictionoryOrderAttribute = false;

            bool FoundUnknownType = false;

            foreach (IDimension dimension in dimensions)
            {
                // A dimension without an encoding definition casts no vote.
                if (dimension._getDefinition()._getEncodingDefinition() == null)
                {
                    continue;
                }

                // Unknown is remembered but wins only when no Nominal, Number or Date dimension is
                // present.
                if (dimension._getDefinition()._getDefaultScaleType() == ValueScaleType.Unknown)
                {
                    FoundUnknownType = true;
                    continue;
                }

                if (dimension._getDefinition()._getDefaultScaleType() == ValueScaleType.Number)
                    HasNumberDictionoryOrderAttribute = true;
                else if (dimension._getDefinition()._getDefaultScaleType() == ValueScaleType.Date)
                    HasDateDictionoryOrderAttribute = true;
                else if (dimension._getDefinition()._getDefaultScaleType() == ValueScaleType.Nominal)
                    HasNominalDictionoryOrderAttribute = true;
            }

            if (HasNominalDictionoryOrderAttribute)
            {
                return ValueScaleType.Nominal;
            }
            else if (HasNumberDictionoryOrderAttribute)
            {
                return ValueScaleType.Number;
            }
            else if (HasDateDictionoryOrderAttribute)
            {
                return ValueScaleType.Date;
            }
            else if (FoundUnknownType)
            {
                return ValueScaleType.Unknown;

            }

            return ValueScaleType.Nominal;
        }

        /// <summary>
        /// Takes the union of each dimension's own domain from DomainCalculator and ignores null
        /// bounds. For example, [2,5] and [-1,3] give [-1,5]. A bound stays null only if every
        /// dimension reported null for it.
        /// </summary>
        private IScaleRange _calculateDomainInternal(IDimension[] dataDimensions)
        {
            double? min = null;
            double? max = null;

            for (int i = 0; i < dataDimensions.Length; i++)
            {
                IScaleRange domain = DomainCalculator._calculateDomain(dataDimensions[i]);

                if (domain.MinValue != null)
                {
                    if (min == null || (domain.MinValue < min))
                    {
                        min = domain.MinValue;
                    }
                }
                if (domain.MaxValue != null)
                {
                    if (max == null || (domain.MaxValue > max))
                    {
                        max = domain.MaxValue;
                    }
                }
            }

            return new AxisMinMax(min, max);
        }

        /// <summary>
        /// Unions the overlay ranges. A null bound is adopted only while the accumulator is still
        /// null, because a comparison with null is false. An empty list yields a range with both
        /// bounds null.
        /// </summary>
        private IScaleRange _calculateDomainInternal(List<IScaleRange> domains)
        {
            double? min = null;
            double? max = null;
            foreach (IScaleRange domain in domains)
            {
                double? d_min = domain.MinValue;
                double? d_max = domain.MaxValue;

                if (min == null || (d_min < min))
                {
                    min = d_min;
                }

                if (max == null || (d_max > max))
                {
                    max = d_max;
                }
            }
            return new AxisMinMax(min, max);

        }
        /// <summary>
        /// Maps a numeric axis position back to a data value, choosing the path by the axis scale
        /// type.
        /// </summary>
        public AggregateValue _getDimensionValue(double value)
        {
            IDimension[] currDimensions = _getDimensions();
            ValueScaleType valueScaleType = _getValueScaleType();

            if (valueScaleType == ValueScaleType.Date)
            {
                // On a date axis the number is wrapped as a date without looking at any dimension.
                return new ScriptDate(value, null);
            }
            else if (valueScaleType == ValueScaleType.Unknown)
            {
                // Finds the dimension value whose numeric value equals the position, searching
                // from the last merged dimension back, and returns its raw value. The result is
                // null when nothing matches.
                foreach (IDimension dim in ArrayExtensions.reverse(ArrayExtensions.slice(currDimensions)))
                {
                    foreach (IDimensionValue dataValue in dim._dimensionValues())
                    {
                        if (dataValue._value() == value && dataValue.rawValue != null)
                        {
                            return dataValue.rawValue;
                        }
                    }
                }
                return null;
            }
            else
            {
                // By default the number itself is the result. It is replaced by a date only under
                // the conditions below.
                AggregateValue result = (AggregateValue)value;

                foreach (IDimension dim in ArrayExtensions.reverse(ArrayExtensions.slice(currDimensions)))
                {
                    if (dim._getDefinition()._getDefaultScaleType() != ValueScaleType.Unknown)
                    {
                        IDimensionDefinition definition = dim._getDefinition();
                        if (definition == null)
                            continue;

                        IDataFieldDefinition[] dataFieldDefs = definition._getDataFieldDefinitions();
                        for (int i = 0; i < dataFieldDefs.Length; i++)
                        {
                            IDataFieldDefinition dataFieldDef = dataFieldDefs[i];
                            // Only dimensions that carry a date-typed data field can turn the
                            // number into a date.
                            if (dataFieldDef != null && dataFieldDef._dataField._type() == DataType.Date)
                            {

                                EncodingDefinition encodingDefinition = definition._getEncodingDefinition();
                                if (encodingDefinition is IAggregatedValueEncoding)
                                {
                                    IAggregatedValueEncoding aggregatedEncodingDef = encodingDefinition as IAggregatedValueEncoding;
                                    Aggregate? aggregate = aggregatedEncodingDef._getAggregate();
                                    // An aggregated encoding yields a date only when no aggregate
                                    // is applied, meaning null or _none.
                                    if (aggregate == null || aggregate == Aggregate._none)
                                    {
                                        result = new ScriptDate(value, null);
                                    }

                                }
                                else if (!(encodingDefinition is IXFieldEncoding))
                                {
                                    result = new ScriptDate(value, null);
                                }

                            }
                            if (result != null)
                                break;

                        }

                        if (result != null)
                            break;

                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Empties the dimension, hierarchical and overlay lists and drops the cached domain and
        /// merge result. The explicit scale type, series mappings and plugins are kept.
        /// </summary>
        public void _reset()
        {
            _dimensions = new List<IDimension>();
            _hierarchicalDimensions = new List<IDimension>();
            _overlayDomains = new List<IScaleRange>();
            _domain = null;
            _mergedDimensions = null;
        }

        /// <summary>
        /// Not cached. Without an explicit type it is recomputed from the raw, unmerged dimensions
        /// on each call.
        /// </summary>
        public ValueScaleType _getValueScaleType()
        {
            if (_valueScaleType != null)
            {
                return _valueScaleType.Value;
            }
            else
            {
                return ResolveScaleType(this._dimensions);
            }

        }

        /// <summary>
        /// Merges on first read after a change. The policy comes from the built-in builders given
        /// the plugin configs and plugins, falling back to the distinct policy when none is built.
        /// </summary>
        public IDimension[] _getDimensions()
        {
            if (_mergedDimensions == null)
            {
                List<IDimension> basedimensions = ArrayExtensions.slice(this._dimensions);
                IPointMerger mergePolicy = DimensionMergePolicyBuilders._defaultBuildInDimensionMergePolicyBuilders()._dimensionMergePolicy(basedimensions, this._pluginConfigs, this._plugins);
                if (mergePolicy == null)
                {
                    mergePolicy = DistinctDimensionMergePolicy._defaultDimensionMergePolicy;
                }

                List<IDimension> managedDimensions = mergePolicy._merge(basedimensions);

                // A null merge result is stored as an empty list, so the cache counts as filled
                // and the merge is not repeated.
                this._mergedDimensions = managedDimensions != null ? managedDimensions : new List<IDimension>();
            }
            return ArrayExtensions.toArray(this._mergedDimensions);
        }

        /// <summary>
        /// Duplicates are ignored by reference lookup. Both caches are still cleared, because the
        /// domain is derived from the merged dimensions.
        /// </summary>
        public void _applyDimension(IDimension dimension)
        {
            if (ArrayExtensions.indexOf(this._dimensions, dimension) < 0)
            {
                ArrayExtensions.Push(this._dimensions, new IDimension[] { dimension });
            }
            this._domain = null;
            this._mergedDimensions = null;
        }

        /// <summary>
        /// Clears no cache, since hierarchical dimensions feed neither the merge nor the domain.
        /// </summary>
        public void _applyHierarchicalDimension(IDimension dimension)
        {
            if (ArrayExtensions.indexOf(this._hierarchicalDimensions, dimension) < 0)
            {
                ArrayExtensions.Push(this._hierarchicalDimensions, new IDimension[] { dimension });
            }
        }

        /// <summary>
        /// Built from the merged dimensions, so it reflects the merge policy and not the raw list.
        /// </summary>
        public IScaleRange _getDomain()
        {
            if (this._domain == null)
            {
                this._domain = _calculateDomainInternal(this._getDimensions());
            }
            return this._domain;
        }

        public void _applyOverlayDomain(IScaleRange domain)
        {
            if (ArrayExtensions.indexOf(this._overlayDomains, domain) < 0)
            {
                ArrayExtensions.Push(this._overlayDomains, new IScaleRange[] { domain });
            }
            this._overlayDomain = null;
        }

        public IScaleRange _getOverlayDomain()
        {
            if (this._overlayDomain == null)
            {
                this._overlayDomain = _calculateDomainInternal(this._overlayDomains);
            }
            return this._overlayDomain;
        }

        /// <summary>
        /// Takes the aggregate from the first series mapping whose field name equals tokenName, and
        /// returns null if no mapping matches. It then searches merged dimensions from last to
        /// first, followed by hierarchical dimensions in the order they were applied. The first
        /// value whose keys equal dimensionKeys and which yields a non-null token value wins.
        /// </summary>
        public AggregateValue _getTokenValue(string tokenName, List<AggregateValue> dimensionKeys)
        {
            List<Aggregate> aggregates = new List<Aggregate>();

            foreach (IAggregatedFieldEncoding token in this._seriesMappings)
            {
                if (token._getFieldDefinition()._dataField._name == tokenName)
                {
                    aggregates.Add(token._aggregate);
                    break;
                }
            }

            if (aggregates.Count == 0) return null;

            List<IDimension> dataDimensions = ArrayExtensions.reverse(ArrayExtensions.slice(this._getDimensions()));

            ArrayExtensions.forEach(this._hierarchicalDimensions,
                ((IDimension dimension) => { ArrayExtensions.Push(dataDimensions, new IDimension[] { dimension }); }));

            foreach (IDimension dim in dataDimensions)
            {

                foreach (IDimensionValue dataValue in dim._dimensionValues())
                {
                    if (DataValueEqualityComparer._dataValueTypeArrayEqualityComparer._equalsWith(dataValue.Keys, dimensionKeys))
                    {
                        AggregateValue value = dataValue._getTokenValue(tokenName, aggregates.First());

                        // A matching value that yields null does not end the search, so later
                        // dimensions are still tried.
                        if (value != null)
                        {
                            return value;
                        }

                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Inverse of a numeric position, returning the keys of the first value with an equal
        /// number. When nothing matches, an empty list is returned rather than null.
        /// </summary>
        public List<AggregateValue> _getLabelKeys(double value)
        {
            foreach (IDimension dim in ArrayExtensions.reverse(ArrayExtensions.slice(this._getDimensions())))
            {
                foreach (IDimensionValue dataValue in dim._dimensionValues())
                {
                    if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(value, dataValue._value()))
                    {
                        return dataValue.Keys;
                    }
                }
            }
            return new List<AggregateValue>();

        }

        /// <summary>
        /// Returns the display format for a set of keys, searching dimensions from last to first.
        /// It returns null when no dimension supplies a format.
        /// </summary>
        public string _getLabelFormat(List<AggregateValue> dimensionKeys)
        {
            foreach (IDimension dim in ArrayExtensions.reverse(ArrayExtensions.slice(this._getDimensions())))
            {

                IDimensionDefinition dimdef = dim._getDefinition();
                if (dimdef != null)
                {
                    // With no keys, the first data field of the first dimension that has any data
                    // field supplies the format.
                    if (dimensionKeys.Count == 0)
                    {
                        IDataFieldDefinition[] dataFieldDefinitions = dimdef._getDataFieldDefinitions();
                        if (dataFieldDefinitions.Length > 0)
                        {
                            return dataFieldDefinitions[0]._format;
                        }
                    }
                    else
                    {
                        // For category encodings, the field is picked from the reversed field list
                        // at index keys count minus one. For example, with fields [Year, Month],
                        // one key gives Month and two keys give Year.
                        int keyUpperBound = dimensionKeys.Count - 1;

                        if (dimdef._getEncodingDefinition() is ICategoryEncoding)
                        {
                            List<IDataFieldDefinition> dataFieldDefinitions = ArrayExtensions.reverse(ArrayExtensions.slice(dimdef._getDataFieldDefinitions()));
                            // If there are more keys than fields, this dimension is skipped and
                            // the next one is tried.
                            if (keyUpperBound >= dataFieldDefinitions.Count)
                            {
                                continue;
                            }
                            return ArrayExtensions.Get(dataFieldDefinitions, keyUpperBound)._format;
                        }
                        else
                        {
                            // For other encodings, the dimension must contain a value with exactly
                            // these keys, and then its first field's format is used.
                            foreach (IDimensionValue dataValue in dim._dimensionValues())
                            {
                                if (DataValueEqualityComparer._dataValueTypeArrayEqualityComparer._equalsWith(dataValue.Keys, dimensionKeys))
                                {
                                    IDataFieldDefinition[] dataFieldDefinitions = dimdef._getDataFieldDefinitions();
                                    if (dataFieldDefinitions.Length > 0)
                                    {
                                        return dataFieldDefinitions[0]._format;
                                    }

                                }
                            }

                        }

                    }

                }
            }
            return null;
        }
    }
}
