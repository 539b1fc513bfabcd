/*
 * Decides whether and how a cartesian chart shows a custom legend, and lays the groundwork for
 * drawing it. CustomLegendBuilder filters the user's custom legend items and wraps the survivors
 * in a CustomLegendDefinition, whose data model is a LegendItemRefresher. That definition merges
 * with another only when their sort settings and item lists line up position by position.
 * LegendDefinition looks up its legend option from the owning plot on first request and caches it.
 * BuiltInAdornerRenders draws fixed-size ellipses at given points using one lazily built, shared
 * style.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text.Json;
    using GrapeCity.DataVisualization.Chart;
    using GrapeCity.DataVisualization.Options;

    /// <summary>
    /// A custom-type legend with the notDisplay visual type and no label, sort or format; its data
    /// model is a LegendColorProvider.
    /// </summary>
    class CategoryEncoding : LegendDefinitionBase {

        public CategoryEncoding(IPlotDefinition2 plotDefinition) : base(plotDefinition, LegendType.custom, LegendVisualType.notDisplay, null, null, null) {

        }

        public override ILegend _createDataModel() {
            return new LegendColorProvider(this);
        }
    }

    class CustomLegendDefinition : LegendDefinitionBase, ICustomLegendDefinition, ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition {

        /// <summary>
        /// Stored by reference as passed to the constructor, so the caller's later edits to the
        /// list show through _getCustomLegendItems.
        /// </summary>
        readonly List<CustomLegendItem> customLegendItems;

        public CustomLegendDefinition(IPlotDefinition2 plotDefinition, List<CustomLegendItem> items, string label, ISortDefinition sortDefinition) : base(plotDefinition, LegendType.custom, LegendVisualType.custom, label, sortDefinition, null) {
            customLegendItems = items;
        }

        public List<CustomLegendItem> _getCustomLegendItems() {
            return customLegendItems;
        }

        public override ILegend _createDataModel() {
            return new LegendItemRefresher(this);
        }

        /// <summary>
        /// The base check runs first; after it the other legend must also be custom, with matching
        /// sort settings and an item list of the same length whose titles and rule types agree
        /// index by index, so the same items in a different order do not merge.
        /// </summary>
        public override bool _canMergeWith(ILegendDescriptor other) {
            if (!base._canMergeWith(other)) {
                return false;
            }

            if (other is ICustomLegendDefinition) {
                var custom = (ICustomLegendDefinition) other;
                // A sort definition present on exactly one side blocks the merge; when both are
                // null the check passes without comparing.
                if (_sortDefinition == null && custom._sortDefinition != null) {
                    return false;
                }

                if (_sortDefinition != null && custom._sortDefinition == null) {
                    return false;
                }

                if (_sortDefinition != null && custom._sortDefinition != null) {
                    if (!_sortDefinition.equalsWith(custom._sortDefinition)) {
                        return false;
                    }
                }

                if (_getCustomLegendItems().Count != custom._getCustomLegendItems().Count) {
                    return false;
                }

                // The flag is reset on the first mismatch and the loop stops; for example [A/x,
                // B/y] against [A/x, B/z] agrees at index 0 and fails at index 1, giving false.
                bool mergeable = false;
                for (int index = 0; index < _getCustomLegendItems().Count; index++) {
                    if (_getCustomLegendItems()[index].title != custom._getCustomLegendItems()[index].title) {
                        mergeable = false;
                        break;
                    }

                    if (_getCustomLegendItems()[index].ruleType != custom._getCustomLegendItems()[index].ruleType) {
                        mergeable = false;
                        break;
                    }

                    mergeable = true;
                }

                return mergeable;
            }

            return false;
        }
    }

    /// <summary>
    /// Registered as the "categorical" builder of type "parallel" with priority 1; _defaultPlugin
    /// is the shared instance.
    /// </summary>
    class CustomLegendBuilder : LegendBuilderBase3, IPlugin, IInterfaceQuery {

        private string nameValue;

        private string typeValue;

        private double priorityValue;

        public CustomLegendBuilder() {
            Name = "categorical";
            Type = "parallel";
            priority = 1;
        }

        /// <summary>
        /// Returns a definition only for cartesian plots that are not ICartesianCoordinatePlot,
        /// whose legend option resolves to the custom type and that keep at least one item after
        /// filtering; every other path returns null.
        /// </summary>
        public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel legendOption, IEncodingsDefinitionWritable encodings, IPluginConfig config) {
            List<CustomLegendItem> items;
            ISortDefinition sortDefinition;
            if (plotDefinition is ICartesianPlotDefinition) {
                var cartesian = plotDefinition as ICartesianPlotDefinition;
                // Coordinate plots are turned away here even though they pass the cartesian test
                // above.
                if (plotDefinition is ICartesianCoordinatePlot) {
                    return null;
                }

                LegendType? legendType = this.ResolveLegendType(legendOption);
                if (!legendType.HasValue) {
                    return null;
                }

                if (legendType.Value == LegendType.custom) {
                    var grouped = legendOption as IGroupedItems;
                    if (grouped.items != null && grouped.items.Count > 0) {
                        var ruleTypes = new List<string>();
                        items = grouped.items;
                        // An item survives only if it has both title and ruleType, its ruleType
                        // has not already been kept, and the built-in rule builders yield a rule
                        // for that type on this plot; for items [a/r1, b/r1] only a/r1 remains.
                        items = ArrayExtensions.filter<CustomLegendItem>(items, item => {
                            if (item.title == null || item.ruleType == null) {
                                return false;
                            }

                            if (ArrayExtensions.indexOf<string>(ruleTypes, item.ruleType) >= 0) {
                                return false;
                            }

                            if (LegendItemRuleBuilder._defaultBuildInCustomLegendItemRuleBuilders()._rule(cartesian, item.ruleType, new List<IPluginConfig>(), cartesian._pluginCollection) == null) {
                                return false;
                            }

                            // The rule type is recorded only after every check passes, so an item
                            // rejected for a missing title does not block a later item with the
                            // same rule type.
                            ArrayExtensions.Push<string>(ruleTypes, new string[] { item.ruleType });
                            return true;
                        });
                        if (items.Count > 0) {
                            // The sort is built from the grouped options' sort and field against
                            // the plot's data schema, with no aggregate.
                            sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(grouped.sort, cartesian._dataSchema, grouped.@field, default(Aggregate?));
                            return new CustomLegendDefinition(cartesian, items, legendOption.label, sortDefinition);
                        }
                    }
                }
            }

            return null;
        }

        public string Name {

            get {
                return nameValue;
            }

            private set {
                nameValue = value;
            }
        }

        public string Type {

            get {
                return typeValue;
            }

            private set {
                typeValue = value;
            }
        }

        public double priority {

            get {
                return priorityValue;
            }

            private set {
                priorityValue = value;
            }
        }

        /// <summary>
        /// Answers only for the "IPlugin" and "ILegendDefinitionBuilder" names, returning itself;
        /// any other name gets null.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name) {
            if (name == "IPlugin" || name == "ILegendDefinitionBuilder") {
                return this;
            }

            return null;
        }

        public static readonly CustomLegendBuilder _defaultPlugin = new CustomLegendBuilder();
    }

    /// <summary>
    /// A non-mergeable legend descriptor that the constructor fixes at type none and visual type
    /// custom, with no label, format or sort.
    /// </summary>
    class LegendDefinition : ChartElement<IPlotDefinition2>, ILegendOverlayDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost {

        private LegendOption3 legendOption;

        private LegendType legendType;

        private LegendVisualType legendVisualType;

        private string label;

        private string format;

        private ISortDefinition sortDefinition;

        public LegendDefinition(IPlotDefinition2 plotDefinition) : base(plotDefinition) {
            _legendType = LegendType.none;
            _legendVisualType = LegendVisualType.custom;
            _label = null;
            _sortDefinition = null;
            _format = null;
        }

        public LegendType _legendType {

            get {
                return legendType;
            }

            private set {
                legendType = value;
            }
        }

        public LegendVisualType _legendVisualType {

            get {
                return legendVisualType;
            }

            private set {
                legendVisualType = value;
            }
        }

        public string _label {

            get {
                return label;
            }

            private set {
                label = value;
            }
        }

        public string _format {

            get {
                return format;
            }

            private set {
                format = value;
            }
        }

        public ISortDefinition _sortDefinition {

            get {
                return sortDefinition;
            }

            private set {
                sortDefinition = value;
            }
        }

        /// <summary>
        /// On the first call it asks the owner's pick policy for the option matching _legendType,
        /// and builds a default LegendOption with no JSON and no flag when none is found. The
        /// result is cached, so later calls return the same object even if the owner's options
        /// change.
        /// </summary>
        public LegendOption3 _getLegendOption() {
            if (legendOption == null) {
                legendOption = owner._getLegendOptionPickPolicy()._findLegendOption(owner, _legendType);
                if (legendOption == null) {
                    legendOption = new LegendOption(default(JsonElement?), default(bool?));
                }
            }

            return legendOption;
        }

        /// <summary>
        /// Never merges with any other legend descriptor.
        /// </summary>
        public bool _canMergeWith(ILegendDescriptor other) {
            return false;
        }

        public IPlotDefinition2 _getPlotDefinition() {
            return owner;
        }
    }

    class BuiltInAdornerRenders : IAdornerRenderer {

        static IStyle2 style;

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls build the
        /// style only once.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        static IStyle2 GetStyle() {
            if (style == null) {
                style = StyleBuilder._buildStyle(default(double?), "#FFFFCB15", default(double?), "#B9920D", 1, null, default(bool?));
            }

            return style;
        }

        /// <summary>
        /// beginTransform and restoreTransform bracket the style change and all the ellipses, and
        /// each point gets an ellipse of the same size.
        /// </summary>
        public void render(IRenderSurface surface, List<IPoint> points) {
            surface.beginTransform();
            StyleBuilder._applyStyle(surface, GetStyle());
            foreach (IPoint point in points) {
                // Width and height are both 7 * 4 = 28, and the two trailing arguments are passed
                // as null.
                surface.drawEllipse(point.X, point.Y, 7 * 4, 7 * 4, null, null);
            }

            surface.restoreTransform();
        }

        public static readonly BuiltInAdornerRenders _buildInAdornerRender = new BuiltInAdornerRenders();
    }
}
