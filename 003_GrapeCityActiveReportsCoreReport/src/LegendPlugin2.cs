/*
 * Orders legend items for itemized swatch legends. Sort first runs GroupReversedItems, which
 * gathers items whose first related plot definition counts as reversed into one run per
 * definition, placed in reverse order, and then applies the option's sort order to the whole list.
 * Whether a plot counts as reversed depends on its type, axis mode, swapped axes, first detail
 * group and the legend position resolved by the fallback chain. One shared default instance is
 * exposed, and its name, type and priority are set only in the constructor.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendPlugin2 : ILegendItemSorter, IInterfaceQuery, ILegendItemSorterBuilderHost, IPlugin
    {
        private string _name;
        private string _type;
        private double _priority;
        public LegendPlugin2()
        {
            Name = TextResources.DecodeText("", 59809);
            Type = TextResources.DecodeText("", 59857);
            priority = ChartDataLoader.GetDoubleValue(36);
        }

        /// <summary>
        /// The plugin acts as its own builder: it offers itself only for a legend that is itemized
        /// and of swatch type, and returns null for any other legend.
        /// </summary>
        public ILegendItemSorter build(ILegend legend)
        {
            if (!(legend is IItemizedLegend)) return null;
            if (LegendTypeChecker._isType(legend, LegendType.Swatch)) return this;
            return null;
        }

        /// <summary>
        /// Kept items stay in order in result; each reversed item joins the group for its first
        /// related definition, compared by reference, and that group records how many kept items
        /// came before its first member. Example: A(kept), B1, C(kept), B2, B3 with all B items on
        /// one definition gives result [A, C] and a group starting at 1. Members B3, B2, B1 are
        /// spliced at 1, 2, 3, which gives [A, B3, B2, B1, C].
        /// </summary>
        private System.Collections.Generic.List<ILegendItemView> GroupReversedItems(IPlotView2 plotView, System.Collections.Generic.List<ILegendItemView> items, LegendOption3 option)
        {
            var groups = new System.Collections.Generic.List<SeriesGroup2>();
            var result = new System.Collections.Generic.List<ILegendItemView>();
            int offset;
            for (int index = 0; index < items.Count; index += 1)
            {
                ILegendItemView item = ArrayExtensions.Get(items, index);
                if (!ShouldReverse(plotView, item, option))
                {
                    ArrayExtensions.Push(result, item);
                    continue;
                }
                bool found = false;
                IPlotDefinition2 definition = ArrayExtensions.Get(item.Data._relatedPlotDefinition(plotView), 0);
                foreach (SeriesGroup2 seriesGroup in groups)
                {
                    if (seriesGroup.PlotDefinition == definition)
                    {
                        ArrayExtensions.Push(seriesGroup.Members, item);
                        found = true;

                        break;
                    }
                }

                if (found) continue;
                var members = new System.Collections.Generic.List<ILegendItemView>();
                ArrayExtensions.Push(groups, new SeriesGroup2(definition, result.Count, members));
                ArrayExtensions.Push(members, item);
            }

            // Offset counts the members spliced in so far, because each insertion moves later
            // positions up by one; groups are visited in order of creation, so their start indexes
            // never decrease.
            offset = 0;
            foreach (SeriesGroup2 seriesGroup in groups)
            {
                ArrayExtensions.reverse(seriesGroup.Members);
                foreach (ILegendItemView member in seriesGroup.Members)
                {
                    ArrayExtensions.splice(result, seriesGroup.StartIndex + offset, 0, member);
                    offset += 1;
                }
            }

            return result;
        }

        /// <summary>
        /// An item with no data, no related plot definitions or a null first definition is never
        /// reversed; only the first related definition is checked.
        /// </summary>
        private bool ShouldReverse(IPlotView2 plotView, ILegendItemView item, LegendOption3 option)
        {
            if (item.Data == null) return false;
            System.Collections.Generic.List<IPlotDefinition2> definitions = item.Data._relatedPlotDefinition(plotView);
            if (!(0 != definitions.Count)) return false;
            IPlotDefinition2 definition = ArrayExtensions.Get(definitions, 0);
            if (definition != null)
                return IsReversedPlot(definition, GetLegendPosition(plotView, option));
            return false;
        }

        /// <summary>
        /// The position falls back from the legend option to the plot area's legend option, then to
        /// the config option's legend, and becomes Auto when none of them sets one.
        /// </summary>
        private LegendPosition GetLegendPosition(IPlotView2 plotView, LegendOption3 option)
        {
            LegendPosition? position = option.position;
            if (!position.HasValue) position = plotView._getDefinition()._plotAreaOption.legend.position;
            if (!position.HasValue) position = plotView._getDefinition()._getDvConfigOption().legend.position;
            return EnumHelpers._toNonNullEnum(position, LegendPosition.Auto);
        }

        private bool IsReversedPlot(IPlotDefinition2 definition, LegendPosition position)
        {
            bool reversed = false;
            string plotType = definition._getType();
            AxisMode axisMode = definition._plotConfigOption.axisMode;
            bool swapAxes = definition._plotConfigOption.swapAxes;
            System.Collections.Generic.List<IGroupSort> details = definition._plotOption.encodings.details;

            // The group is null when there are no detail encodings or the first one is null, and
            // then none of the checks below can match.
            Group? detailGroup = 0 != details.Count && ArrayExtensions.Get(details, 0) != null ? ArrayExtensions.Get(details, 0).group : (Group?)null;

            // Only normal axis mode can reverse. For the first plot type, swapped axes with a Left
            // detail group reverse at any legend position. For all three types, unswapped axes
            // with a Right detail group reverse only when the legend is Left or resolves to Auto.
            if (AxisMode.Normal == axisMode)
            {
                if (TextResources.DecodeText("", 59016) == plotType)
                {
                    if (swapAxes && Group.Left == detailGroup) reversed = true;

                    if (!swapAxes && Group.Right == detailGroup && (LegendPosition.Left == position || LegendPosition.Auto == position)) reversed = true;
                }
                else if (TextResources.DecodeText("", 58089) == plotType)
                {
                    if (!swapAxes && Group.Right == detailGroup && (LegendPosition.Left == position || LegendPosition.Auto == position)) reversed = true;
                }
                else if (TextResources.DecodeText("", 62547) == plotType)
                {
                    if (!swapAxes && Group.Right == detailGroup && (LegendPosition.Left == position || LegendPosition.Auto == position)) reversed = true;
                }
            }

            return reversed;
        }

        /// <summary>
        /// Grouping runs before the sort order, so Reverse also flips the grouped runs, and the two
        /// category orders re-sort by title with localeCompare, which can break those runs apart.
        /// Descending order negates the comparison. DataOriginal and unknown values keep the
        /// grouped order.
        /// </summary>
        public System.Collections.Generic.List<ILegendItemView> Sort(IPlotView2 plotView, System.Collections.Generic.List<ILegendItemView> items, LegendOption3 option)
        {
            items = GroupReversedItems(plotView, items, option);
            switch (option.sortOrder)
            {
                case SortOrder.DataOriginal:
                    break;
                case SortOrder.Reverse:
                    ArrayExtensions.reverse(items);
                    break;
                case SortOrder.CategoryAscending:
                    ArrayExtensions.Sort(items, new System.Comparison<ILegendItemView>((left, right) => StringExtensions.localeCompare(left.title, right.title)));
                    break;
                case SortOrder.CategoryDescending:
                    ArrayExtensions.Sort(items, new System.Comparison<ILegendItemView>((left, right) => StringExtensions.localeCompare(left.title, right.title) * -1));
                    break;
                default:
                    break;
            }

            return items;
        }

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public string Type
        {
            get { return _type; }
            private set { _type = value; }
        }

        public double priority
        {
            get { return _priority; }
            private set { _priority = value; }
        }

        public IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == TextResources.DecodeText("", 61967)) return this;
            if (interfaceName == TextResources.DecodeText("", 62971)) return this;
            return null;
        }

        public static readonly LegendPlugin2 _defaultPlugin = new LegendPlugin2();
    }
}
