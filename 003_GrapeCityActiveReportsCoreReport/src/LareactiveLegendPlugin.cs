/*
 * Builds and merges chart legends. Three merge plugins each decide from a legend group whether
 * they apply: the grid plugin needs both a data and a grid legend, the option plugin always
 * applies, and the group plugin needs at least one LegendOwner. Each plugin's _merge works on a
 * sliced copy of the input list and returns the rearranged list. LegendItemBuilder runs in two
 * stages. Prepare creates one rule-based item per custom legend entry and files each chart point
 * under the first item whose rule it satisfies. Populate colours those items for data legends and
 * then applies the legend adopter.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendVisibilityPlugin : LegendMergePolicyBase, IPlugin, IInterfaceQuery
    {
        /// <summary>
        /// Shared instance; the class keeps no per-call state, so one instance can serve every
        /// legend group.
        /// </summary>
        public static readonly LegendVisibilityPlugin _defaultPlugin = new LegendVisibilityPlugin();

        public LegendVisibilityPlugin()
        {
            Name = "grid";
            Type = "grid";
            priority = 0;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        /// <summary>
        /// Returns itself only when the group holds both a data legend and a grid legend; null
        /// means this policy does not apply to the group.
        /// </summary>
        public override ILegendMergePolicy _buildLegendMergePolicy(List<ILegend> plotOptionGroup)
        {
            if (HasDataLegend(plotOptionGroup) && HasGridLegend(plotOptionGroup))
            {
                return this;
            }

            return null;
        }

        private bool HasDataLegend(List<ILegend> plotOptionGroup)
        {
            return ArrayExtensions.AnyMatch(plotOptionGroup, p => LegendTypeChecker._isType(p, LegendType.data));
        }

        private bool HasGridLegend(List<ILegend> plotOptionGroup)
        {
            return ArrayExtensions.AnyMatch(plotOptionGroup, p => LegendTypeChecker._isType(p, LegendType.grid));
        }

        /// <summary>
        /// The merge works on a copy of the input list, and the adjacent-item merge is then applied
        /// to that copy.
        /// </summary>
        public override List<ILegend> _merge(List<ILegend> plotOptionGroup, ILegendOptionPicker legendItemsCollection)
        {
            List<ILegend> mergedPlotOptionGroup = ArrayExtensions.slice(plotOptionGroup);
            mergedPlotOptionGroup = MergeAdjacentLegendItems(mergedPlotOptionGroup);
            return mergedPlotOptionGroup;
        }
    }

    internal class LegendOptionMergePlugin : LegendMergePolicyBase, IPlugin, IInterfaceQuery
    {
        /// <summary>
        /// Priority 15 is higher than the 0 used by the other two plugins in this file.
        /// </summary>
        public static readonly LegendOptionMergePlugin _defaultPlugin = new LegendOptionMergePlugin();

        public LegendOptionMergePlugin()
        {
            Name = "fragment";
            Type = "data";
            priority = 15;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        /// <summary>
        /// Returns itself for any group, so this policy applies even when no merge options match.
        /// </summary>
        public override ILegendMergePolicy _buildLegendMergePolicy(List<ILegend> plotOptionGroup)
        {
            return this;
        }

        /// <summary>
        /// Merge options are applied one after another, and each option works on the list produced
        /// by the previous one.
        /// </summary>
        public override List<ILegend> _merge(List<ILegend> plotOptionGroup, ILegendOptionPicker legendItemsCollection)
        {
            List<ILegend> mergedPlotOptionGroup = ArrayExtensions.slice(plotOptionGroup);
            foreach (LegendOption3 mergeOption in legendItemsCollection._mergeOptions)
            {
                mergedPlotOptionGroup = MergeLegendOption(mergedPlotOptionGroup, mergeOption);
            }

            return mergedPlotOptionGroup;
        }

        /// <summary>
        /// The first legend matched by a merge condition becomes the center and keeps its slot;
        /// later matches are removed from the list. The matches are split into linear-colour, size
        /// and lightness legends, which are grouped as individual items, and all other legends,
        /// which are wrapped in one container. Both groups then replace the center at its index.
        /// </summary>
        private List<ILegend> MergeLegendOption(List<ILegend> plotOptionGroup, LegendOption3 mergeInfo)
        {
            List<ILegend> cloneList = ArrayExtensions.slice(plotOptionGroup);
            List<ILegend> beforeSplinData = new List<ILegend>();
            List<ILegend> graphHeaderDataView = new List<ILegend>();
            ILegend centerElement = null;
            foreach (SeriesItem mergeCondition in mergeInfo.merge)
            {
                // Matches only definition hosts whose plot option name and legend type both equal
                // the condition's; the first such legend in the current list is taken.
                int elementIndex =
                    EnumHelpers._findIndex(cloneList, (ILegend plotOption) =>
                        (plotOption is ILegendDefinitionHost) &&
                        (plotOption._getDefinition()._getPlotDefinition()._plotOption.name ==
                         mergeCondition.plotName) &&
                        LegendTypeChecker._isType(plotOption, mergeCondition.type));
                if (elementIndex == -1)
                {
                    continue;
                }

                ILegend currentElement = ArrayExtensions.Get(cloneList, elementIndex);
                // Colour-provider legends are never merged; they stay where they are.
                if (currentElement is LegendColorProvider)
                {
                    continue;
                }

                if (centerElement == null)
                {
                    centerElement = currentElement;
                }
                else
                {
                    ArrayExtensions.splice(cloneList, elementIndex, 1, Array.Empty<ILegend>());
                }

                if ((currentElement is ILinearColorLegend) ||
                    (currentElement is ISizeLegend) ||
                    (currentElement is ILightnessLegend))
                {
                    ArrayExtensions.Push(beforeSplinData, new[] { currentElement });
                }
                else
                {
                    ArrayExtensions.Push(graphHeaderDataView, new[] { currentElement });
                }
            }

            if (centerElement == null)
            {
                return cloneList;
            }

            // The center's index is read after the later matches have been removed, so it still
            // points at the center's current slot.
            int centerElementIdx = cloneList.IndexOf(centerElement);
            List<ILegend> plotOptionGroupGPH = GroupLegendItems(beforeSplinData);
            List<ILegend> plotOptionGroupWK = GroupOtherLegends(graphHeaderDataView);
            ArrayExtensions.splice(cloneList, centerElementIdx, 1, Array.Empty<ILegend>());
            // The insertion order differs by center type. For example, take [A, C, B] with center
            // C, one grouped item g and a container W. A linear-colour center gives [A, g, W, B];
            // any other center gives [A, W, g, B], because the second insert at the same index
            // lands in front of the first.
            if (centerElement is ILinearColorLegend)
            {
                if (plotOptionGroupWK.Count > 0)
                {
                    ArrayExtensions.splice(cloneList, centerElementIdx, 0, new ILegend[] { new LegendContainerComponent(plotOptionGroupWK) });
                }

                if (plotOptionGroupGPH.Count <= 0)
                {
                    return cloneList;
                }

                ArrayExtensions.splice(cloneList, centerElementIdx, 0, plotOptionGroupGPH.ToArray());

                return cloneList;
            }

            if (plotOptionGroupGPH.Count > 0)
            {
                ArrayExtensions.splice(cloneList, centerElementIdx, 0, plotOptionGroupGPH.ToArray());
            }

            if (plotOptionGroupWK.Count <= 0)
            {
                return cloneList;
            }

            ArrayExtensions.splice(cloneList, centerElementIdx, 0, new ILegend[] { new LegendContainerComponent(plotOptionGroupWK) });

            return cloneList;
        }

        /// <summary>
        /// Adjacent items are merged first, then mergeable items are grouped, and then the merged
        /// items are wrapped, with each step taking the previous step's result.
        /// </summary>
        private List<ILegend> GroupOtherLegends(List<ILegend> plotOptionGroup)
        {
            List<ILegend> groupPlotOptionGroup = ArrayExtensions.slice(plotOptionGroup);
            groupPlotOptionGroup = MergeAdjacentLegendItems(groupPlotOptionGroup);
            groupPlotOptionGroup = GroupMergeableLegendItems(groupPlotOptionGroup);
            groupPlotOptionGroup = WrapMergedLegendItems(groupPlotOptionGroup);

            return groupPlotOptionGroup;
        }
    }

    internal class LegendGroupPlugin : LegendMergePolicyBase, IPlugin, IInterfaceQuery
    {
        public static readonly LegendGroupPlugin _defaultPlugin = new LegendGroupPlugin();

        public LegendGroupPlugin()
        {
            Name = "legendLine";
            Type = "line";
            priority = 0;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        /// <summary>
        /// Applies only when at least one legend in the group is a LegendOwner.
        /// </summary>
        public override ILegendMergePolicy _buildLegendMergePolicy(List<ILegend> plotOptionGroup)
        {
            if (ArrayExtensions.AnyMatch(plotOptionGroup, p => p is LegendOwner))
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Non-owner legends keep their relative order. All LegendOwners are pulled out, grouped,
        /// and reinserted at the index of the first owner. No owner comes before that index, so the
        /// number of non-owners ahead of it equals the index itself. For example, [X, O1, Y, O2]
        /// becomes [X, G, Y] when grouping yields one item G.
        /// </summary>
        public override List<ILegend> _merge(List<ILegend> plotOptionGroup, ILegendOptionPicker legendItemsCollection)
        {
            List<ILegend> mergedPlotOptionGroup = new List<ILegend>();
            List<ILegend> legendLabelsOption;
            List<ILegend> centerPlotOptionGroup = new List<ILegend>();
            int centerIndex = -1;
            for (int i = 0; i < plotOptionGroup.Count; i++)
            {
                ILegend plotOption = ArrayExtensions.Get(plotOptionGroup, i);
                if (!(plotOption is LegendOwner))
                {
                    ArrayExtensions.Push(mergedPlotOptionGroup, new[] { plotOption });
                    continue;
                }

                if (centerIndex == -1)
                {
                    centerIndex = i;
                }

                ArrayExtensions.Push(centerPlotOptionGroup, new ILegend[] { plotOption as LegendOwner });
            }

            if (centerIndex == -1)
            {
                return mergedPlotOptionGroup;
            }

            legendLabelsOption = GroupMergeableLegendItems(centerPlotOptionGroup);
            // A single grouped result is inserted as it is, and several results are wrapped in one
            // container. If grouping yields nothing, the owners are dropped.
            if (legendLabelsOption.Count == 1)
            {
                ArrayExtensions.splice(mergedPlotOptionGroup, centerIndex, 0, new[] { ArrayExtensions.Get(legendLabelsOption, 0) });
            }
            else if (legendLabelsOption.Count > 1)
            {
                ArrayExtensions.splice(mergedPlotOptionGroup, centerIndex, 0, new ILegend[] { new LegendContainerComponent(legendLabelsOption) });
            }

            return mergedPlotOptionGroup;
        }
    }

    internal class LegendItemBuilder : LegendBuilderBase2<SeriesCollection, ICustomLegendDefinition, RuleLegendItem>
    {
        public LegendItemBuilder(SeriesCollection legend, List<ICustomLegendDefinition> dataItem) : base(legend, dataItem)
        {
        }

        /// <summary>
        /// For example, title "High" and rule type "gt" give the key "High,gt". Titles that contain
        /// commas can produce the same key for different pairs.
        /// </summary>
        private string BuildItemKey(string title, string ruleType)
        {
            return title + "," + ruleType;
        }

        /// <summary>
        /// Only the first custom legend definition is read. Its items are turned into rule items in
        /// their listed order, and that order decides which rule wins when a point matches several
        /// rules.
        /// </summary>
        protected override void Prepare(IPlotView2 dataItem)
        {
            List<RuleLegendItem> customLegendModels = new List<RuleLegendItem>();
            ICustomLegendDefinition customLegendCollection = ArrayExtensions.Get(definitions, 0);
            List<IPluginConfig> plotAreaPlugins = dataItem._getDefinition()._plotAreaOption.plugins;
            PluginCollection pluginCollection = dataItem._getDefinition()._pluginCollection;
            List<CustomLegendItem> customLegendItems = customLegendCollection._getCustomLegendItems();
            // One formatter, built from the definition's plugin collection, is shared by all the
            // rule items.
            IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()
                ._stringFormating(null, customLegendCollection._pluginCollection);
            foreach (CustomLegendItem singleCusomLegendOption in customLegendItems)
            {
                ILegendRule ruleOptionType =
                    LegendItemRuleBuilder._defaultBuildInCustomLegendItemRuleBuilders()._rule(customLegendCollection._getPlotDefinition(),
                        singleCusomLegendOption.ruleType, plotAreaPlugins, pluginCollection);
                string key = BuildItemKey(singleCusomLegendOption.title, singleCusomLegendOption.ruleType);
                RuleLegendItem customLegendItem =
                    new RuleLegendItem(legend, singleCusomLegendOption.title, ruleOptionType, key,
                        formatter);
                customLegendItem._setSymbol(BuildLegendSymbol());
                ArrayExtensions.Push(customLegendModels, new[] { customLegendItem });
            }

            List<IChartPointView> legendDataPointsPolicies =
                LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(legend,
                    plotAreaPlugins,
                    pluginCollection)._getPointViews(dataItem, legend);
            var dataPointKeysMap = legend._dataPointKeysMap;
            foreach (IChartPointView legendDataPointsPolicy in legendDataPointsPolicies)
            {
                foreach (RuleLegendItem customLegendModel in customLegendModels)
                {
                    // Any result other than true counts as no match.
                    if (customLegendModel.rule.conformity(legendDataPointsPolicy) != true)
                    {
                        continue;
                    }
                    // Each point is filed under the key of the first item whose rule matches,
                    // because the loop breaks after that item. Points that match no rule are not
                    // stored in the map.
                    AggregateValue key = customLegendModel._dataPointKey();
                    var dataPointKeyContainer =
                        dataPointKeysMap._get(key);
                    // The list for a key is created the first time a point is filed under that
                    // key.
                    if ((dataPointKeyContainer == null) == true)
                    {
                        dataPointKeyContainer = new List<IChartPointView>();
                        dataPointKeysMap._set(key, dataPointKeyContainer);
                    }

                    ArrayExtensions.Push(dataPointKeyContainer, new[] { legendDataPointsPolicy });
                    break;
                }
            }

            // Items are appended after all points are mapped, so the legend's item list only grows
            // here.
            ArrayExtensions.Push(legend.__items, customLegendModels.ToArray());
        }

        /// <summary>
        /// Colour binding runs only for data legends. The adopter step runs for every legend type.
        /// </summary>
        protected override void Populate(IPlotView2 dataItem)
        {
            if (LegendTypeChecker._isType(legend, LegendType.data))
            {
                bindLegendColorChange(dataItem);
            }
            ApplyLegendAdopter(dataItem);
        }

        /// <summary>
        /// Items are sorted before colouring, so fallback colours come from the iterator in sorted
        /// item order. Each item's key is cast to AggregateValue and looked up in the value colour
        /// provider first.
        /// </summary>
        private void bindLegendColorChange(IPlotView2 dataItem)
        {
            SortItems();
            foreach (RuleLegendItem customItemModel in legend.__items)
            {
                IColor pointColor = GetValueColorProvider()._colorWithValue((AggregateValue)customItemModel.key);
                if ((pointColor == null) == true)
                {
                    pointColor = getNewColor(dataItem);
                }

                customItemModel._updateColor(pointColor);
            }
        }

        /// <summary>
        /// Draws the next colour from the plot view's colour iterator. It is used only when the
        /// provider has no colour for an item's key.
        /// </summary>
        private IColor getNewColor(IPlotView2 dataItem)
        {
            return GetColorIterator(dataItem).Next(true);
        }
    }
}
