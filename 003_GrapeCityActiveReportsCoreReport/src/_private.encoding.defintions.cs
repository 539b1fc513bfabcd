/*
 * Assembles a chart's encodings. EncodingSetBuilder creates a writable EncodingSettings-style
 * accumulator, fills the legend slots and the text and tooltip lists on it, and then converts it
 * into a read-only EncodingDefinitionSet, with subclasses providing both the creation and the
 * conversion steps. Every legend slot is resolved through the shared legend builder registry, and
 * every text or tooltip entry is built by the shared content encoding builder.
 * AggregateEncodingDefinition is a value encoding over one field with an optional aggregate.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Read-only set: all eight parts come in through the constructor and are exposed by getters.
    /// The generic parameters let a subclass keep the concrete types in its fields while the
    /// getters return interfaces.
    /// </summary>
    internal class EncodingDefinitionSet<T0, T1, T2, T3, T4, T5> : IEncodingsDefinition2 where T0 : ICategoryEncoding where T1 : ILegendDefinition where T2 : ILegendDefinition where T3 : ILegendDefinition where T4 : ILegendDefinition where T5 : ILegendDefinition
    {
        protected readonly T0 categoryEncoding;
        protected readonly T1 colorEncoding;
        protected readonly T2 shapeEncoding;
        protected readonly T3 sizeEncoding;
        protected readonly T4 backgroundColorEncoding;
        protected readonly T5 lightnessEncoding;
        /// <summary>
        /// The lists are stored by reference, so later changes to the caller's list show through
        /// this set.
        /// </summary>
        private List<IAggregatedFieldEncoding> textEncodings;
        private List<IAggregatedFieldEncoding> tooltipEncodings;
        public EncodingDefinitionSet(T0 categoryEncDef, T1 colorEncDef, T2 shapeEncDef, T3 sizeEncDef, T4 bgColorEncDef, T5 lightnessEncDef, List<IAggregatedFieldEncoding> textEncDef, List<IAggregatedFieldEncoding> tooltipEncDefs)
        {
            categoryEncoding = categoryEncDef;
            colorEncoding = colorEncDef;
            shapeEncoding = shapeEncDef;
            sizeEncoding = sizeEncDef;
            backgroundColorEncoding = bgColorEncDef;
            lightnessEncoding = lightnessEncDef;
            _textEncodingDefinitions = textEncDef;
            _tooltipEncodingDefinitions = tooltipEncDefs;
        }
        public ICategoryEncoding _getCategoryEncodingDefinition()
        {
            return categoryEncoding;
        }
        public ILegendDefinition _getColorEncodingDefinition()
        {
            return colorEncoding;
        }
        public ILegendDefinition _getShapeEncodingDefinition()
        {
            return shapeEncoding;
        }
        public ILegendDefinition _getSizeEncodingDefinition()
        {
            return sizeEncoding;
        }
        public ILegendDefinition _getBackgroundColorEncodingDefinition()
        {
            return backgroundColorEncoding;
        }
        public ILegendDefinition _getLightnessEncodingDefinition()
        {
            return lightnessEncoding;
        }
        public List<IAggregatedFieldEncoding> _textEncodingDefinitions
        {
            get
            {
                return textEncodings;
            }
            private set
            {
                textEncodings = value;
            }
        }
        public List<IAggregatedFieldEncoding> _tooltipEncodingDefinitions
        {
            get
            {
                return tooltipEncodings;
            }
            private set
            {
                tooltipEncodings = value;
            }
        }
    }
    /// <summary>
    /// Subclasses supply CreateEncodings and CreateDefinition. T1 is the writable accumulator and
    /// T0 is the finished set.
    /// </summary>
    internal abstract class EncodingSetBuilder<T0, T1> : IEncodingsDefinitionBuilder<T0> where T0 : IEncodingsDefinition2 where T1 : IEncodingsDefinitionWritable
    {
        protected abstract T1 CreateEncodings();
        protected abstract T0 CreateDefinition(T1 _param0);
        /// <summary>
        /// Steps run in a fixed order: create an empty accumulator, fill it, then convert it.
        /// CreateDefinition therefore sees every slot AssignEncodings has set.
        /// </summary>
        public T0 _buildEncodingsDefinition(IPlotDefinition2 plotDefinition, IEncodingsOption encodings)
        {
            T1 newEncodingDefinition = CreateEncodings();
            this.AssignEncodings(plotDefinition, encodings, newEncodingDefinition);
            return CreateDefinition(newEncodingDefinition);
        }
        /// <summary>
        /// Slots are built in the order color, shape, size, background color, lightness, text,
        /// tooltip. Each builder receives encDef after earlier slots are assigned, so it can read
        /// them. The category encoding is not assigned here.
        /// </summary>
        protected virtual void AssignEncodings(IPlotDefinition2 plotDefinition, IEncodingsOption encodings, T1 encDef)
        {
            encDef._colorEncodingDefinition = this.BuildColorEncodingLegend(plotDefinition, encodings.color, encDef);
            encDef._shapeEncodingDefinition = this.BuildShapeEncodingLegend(plotDefinition, encodings.shape, encDef);
            encDef._sizeEncodingDefinition = this.BuildSizeEncodingLegend(plotDefinition, encodings.size, encDef);
            encDef._backgroundColorEncodingDefinition = this.BuildBackgroundColorEncodingLegend(plotDefinition, encodings.backgroundColor, encDef);
            encDef._lightnessEncodingDefinition = this.BuildLightnessEncodingLegend(plotDefinition, encodings.lightness, encDef);
            encDef._textEncodingDefinitions = this.BuildTextEncodings(plotDefinition, encodings.text, encDef);
            encDef._tooltipEncodingDefinitions = this.BuildTooltipEncodings(plotDefinition, encodings.tooltip, encDef);
        }
        /// <summary>
        /// All five legend slots use the same lookup: the registry's built-in legend builders are
        /// searched with the option, the accumulator, the plot area's plugin options and the plot
        /// definition's plugin collection. Only the option's parameter type differs between them,
        /// and each method is virtual, so a subclass can replace one slot alone.
        /// </summary>
        protected virtual ILegendDefinition BuildColorEncodingLegend(IPlotDefinition2 plotDefinition, IGroupedItems option, T1 encDef)
        {
            var plugins = plotDefinition._getPlotAreaOption().plugins;
            var _plugins = plotDefinition._pluginCollection;
            return LegendBuilderRegistry._buildInEncodingLegendDefinitionBuilders()._findEncodingLegendDefinition(plotDefinition, option, encDef, plugins, _plugins);
        }
        protected virtual ILegendDefinition BuildShapeEncodingLegend(IPlotDefinition2 plotDefinition, AggregateEncoding option, T1 encDef)
        {
            var plugins = plotDefinition._getPlotAreaOption().plugins;
            var _plugins = plotDefinition._pluginCollection;
            return LegendBuilderRegistry._buildInEncodingLegendDefinitionBuilders()._findEncodingLegendDefinition(plotDefinition, option, encDef, plugins, _plugins);
        }
        protected virtual ILegendDefinition BuildSizeEncodingLegend(IPlotDefinition2 plotDefinition, BinEncoding option, T1 encDef)
        {
            var plugins = plotDefinition._getPlotAreaOption().plugins;
            var _plugins = plotDefinition._pluginCollection;
            return LegendBuilderRegistry._buildInEncodingLegendDefinitionBuilders()._findEncodingLegendDefinition(plotDefinition, option, encDef, plugins, _plugins);
        }
        protected virtual ILegendDefinition BuildBackgroundColorEncodingLegend(IPlotDefinition2 plotDefinition, IAggregateSort option, T1 encDef)
        {
            var plugins = plotDefinition._getPlotAreaOption().plugins;
            var _plugins = plotDefinition._pluginCollection;
            return LegendBuilderRegistry._buildInEncodingLegendDefinitionBuilders()._findEncodingLegendDefinition(plotDefinition, option, encDef, plugins, _plugins);
        }
        protected virtual ILegendDefinition BuildLightnessEncodingLegend(IPlotDefinition2 plotDefinition, ColorEncoding option, T1 encDef)
        {
            var plugins = plotDefinition._getPlotAreaOption().plugins;
            var _plugins = plotDefinition._pluginCollection;
            return LegendBuilderRegistry._buildInEncodingLegendDefinitionBuilders()._findEncodingLegendDefinition(plotDefinition, option, encDef, plugins, _plugins);
        }
        /// <summary>
        /// A null option list yields an empty list, never null. Entries that build as null are
        /// dropped, so three options with one failure give two encodings.
        /// </summary>
        protected virtual List<IAggregatedFieldEncoding> BuildTextEncodings(IPlotDefinition2 plotDefinition, List<IAggregateOnly> option, T1 encDef)
        {
            var textEncDefs = new List<IAggregatedFieldEncoding>();
            if (option != null)
            {
                foreach (var _option in option)
                {
                    var textEncDef = this.BuildTextContentEncoding(plotDefinition, _option, encDef);
                    if (textEncDef != null)
                        textEncDefs.Add(textEncDef);
                }
            }
            return textEncDefs;
        }
        /// <summary>
        /// Not virtual, so a subclass changes text entries by overriding BuildTextEncodings
        /// instead.
        /// </summary>
        protected IAggregatedFieldEncoding BuildTextContentEncoding(IPlotDefinition2 plotDefinition, IAggregateOnly option, T1 encDef)
        {
            return ContentEncodingDefinitionBuilder._contentEncodingDefinitionBuilder._buildContentEncodingDefinition(plotDefinition, option);
        }
        /// <summary>
        /// Filters the same way as BuildTextEncodings but is not virtual; subclasses change tooltip
        /// entries through BuildTooltipContentEncoding.
        /// </summary>
        protected List<IAggregatedFieldEncoding> BuildTooltipEncodings(IPlotDefinition2 plotDefinition, List<IAggregateOnly> option, T1 encDef)
        {
            var tooltipEncDefs = new List<IAggregatedFieldEncoding>();
            if (option != null)
            {
                foreach (var _option in option)
                {
                    var tooltipEncDef = this.BuildTooltipContentEncoding(plotDefinition, _option, encDef);
                    if (tooltipEncDef != null)
                        tooltipEncDefs.Add(tooltipEncDef);
                }
            }
            return tooltipEncDefs;
        }
        protected virtual IAggregatedFieldEncoding BuildTooltipContentEncoding(IPlotDefinition2 plotDefinition, IAggregateOnly option, T1 encDef)
        {
            return ContentEncodingDefinitionBuilder._contentEncodingDefinitionBuilder._buildContentEncodingDefinition(plotDefinition, option);
        }
    }
    /// <summary>
    /// Mutable accumulator written by AssignEncodings. It is abstract, so CreateEncodings must
    /// return a subclass.
    /// </summary>
    internal abstract class EncodingSettings : IEncodingsDefinitionWritable
    {
        private ILegendDefinition colorEncoding;
        private ILegendDefinition shapeEncoding;
        private ILegendDefinition sizeEncoding;
        private ILegendDefinition backgroundColorEncoding;
        private ILegendDefinition lightnessEncoding;
        private List<IAggregatedFieldEncoding> textEncodings;
        private List<IAggregatedFieldEncoding> tooltipEncodings;
        /// <summary>
        /// The text and tooltip lists start empty rather than null. Legend slots stay null until
        /// they are assigned.
        /// </summary>
        public EncodingSettings()
        {
            _textEncodingDefinitions = new List<IAggregatedFieldEncoding>();
            _tooltipEncodingDefinitions = new List<IAggregatedFieldEncoding>();
        }
        public ILegendDefinition _colorEncodingDefinition
        {
            get
            {
                return colorEncoding;
            }
            set
            {
                colorEncoding = value;
            }
        }
        public ILegendDefinition _shapeEncodingDefinition
        {
            get
            {
                return shapeEncoding;
            }
            set
            {
                shapeEncoding = value;
            }
        }
        public ILegendDefinition _sizeEncodingDefinition
        {
            get
            {
                return sizeEncoding;
            }
            set
            {
                sizeEncoding = value;
            }
        }
        public ILegendDefinition _backgroundColorEncodingDefinition
        {
            get
            {
                return backgroundColorEncoding;
            }
            set
            {
                backgroundColorEncoding = value;
            }
        }
        public ILegendDefinition _lightnessEncodingDefinition
        {
            get
            {
                return lightnessEncoding;
            }
            set
            {
                lightnessEncoding = value;
            }
        }
        public List<IAggregatedFieldEncoding> _textEncodingDefinitions
        {
            get
            {
                return textEncodings;
            }
            set
            {
                textEncodings = value;
            }
        }
        public List<IAggregatedFieldEncoding> _tooltipEncodingDefinitions
        {
            get
            {
                return tooltipEncodings;
            }
            set
            {
                tooltipEncodings = value;
            }
        }
    }
    /// <summary>
    /// Value encoding for one data field with an optional aggregate, along with the sort and
    /// null-exclusion settings passed to the base.
    /// </summary>
    internal class AggregateEncodingDefinition : EncodingBase, IAggregatedValueEncoding, IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        private readonly IDataFieldDefinition dataFieldDefinition;
        private readonly System.Nullable<Aggregate> aggregate;
        public AggregateEncodingDefinition(IPlotDefinition2 plotDefinition, IDataFieldDefinition dataFieldDefinition, ISortDefinition sortDefinition, bool excludeNulls, System.Nullable<Aggregate> aggregate) : base(plotDefinition, excludeNulls, sortDefinition)
        {
            this.dataFieldDefinition = dataFieldDefinition;
            this.aggregate = aggregate;
        }
        public IDataFieldDefinition _getDataFieldDefinition()
        {
            return dataFieldDefinition;
        }
        public System.Nullable<Aggregate> _getAggregate()
        {
            return aggregate;
        }
        /// <summary>
        /// The identifier comes from the field name and the label from the field definition, so two
        /// encodings of one field with different aggregates share an identifier.
        /// </summary>
        public override string _getIdentifier()
        {
            return dataFieldDefinition._dataField.Name;
        }
        public override string _getLabel()
        {
            return dataFieldDefinition._label;
        }
    }
}
