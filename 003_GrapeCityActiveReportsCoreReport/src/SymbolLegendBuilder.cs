/*
 * Builds a legend with one item per distinct aggregate value. Prepare goes through each field
 * binding and, for each one, the non-empty points of that binding's plot, creating an item the
 * first time a value appears and filing every point under that value's key in the legend's point
 * map. Populate sorts the items and then, depending on the legend type, gives each one a colour
 * and a symbol shape. A colour or shape mapped to the item's value takes precedence over the next
 * one from a shared iterator.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SymbolLegendBuilder : LegendBuilderBase2<ChartContext, DataFieldBinding, PointLegendItem>
    {
        public SymbolLegendBuilder(ChartContext model, List<DataFieldBinding> fieldDefinitions)
            : base(model, fieldDefinitions)
        {
        }

        protected AggregateValue ReadValue(IChartPointView point, DataFieldBinding f)
        {
            return point._getAggregateValue(f._getFieldDefinition()._dataField, f._aggregate);
        }

        protected override void Prepare(IPlotView2 renderer)
        {
            PluginCollection labels = null;
            var groups = new List<IChartPointView>();
            IFormatter format = null;
            var plugins = renderer._getDefinition()._plotAreaOption.plugins;
            List<PointLegendItem> bins;

            labels = renderer._getDefinition()._pluginCollection;

            format = StringFormatBuilders._defaultBuildInstringFormatBuilders()
                ._stringFormating(null, renderer._getDefinition()._pluginCollection);

            groups = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()
                ._dataPointsPolicy(legend, plugins, labels)
                ._getPointViews(renderer, legend);

            bins = new List<PointLegendItem>();

            foreach (var fieldDefinition in definitions)
            {
                foreach (var point in groups)
                {
                    if (point._isEmptyModel()) continue;
                    if (point._getPlotView()._getDefinition() != fieldDefinition._getPlotDefinition()) continue;

                    // The aggregate value itself is the map key. Because the map belongs to the
                    // legend, a value already seen under an earlier binding reuses that item,
                    // which keeps the display name formatted with the earlier binding's format.
                    var v = ReadValue(point, fieldDefinition);
                    var pointKey = v;
                    var pointsMap = legend._dataPointKeysMap._get(pointKey);
                    var x = default(PointLegendItem);

                    if (pointsMap == null)
                    {
                        pointsMap = new List<IChartPointView>();
                        legend._dataPointKeysMap._set(pointKey, pointsMap);
                        var displayName = format != null
                            ? format.format(fieldDefinition._getFieldDefinition()._format, pointKey, null)
                            : pointKey.toString();

                        x = new PointLegendItem(legend, displayName, pointKey, pointKey, format);
                        x._setSymbol(BuildLegendSymbol());
                        bins.Push(x);
                    }

                    // Every matching point is filed under its value's key, including points whose
                    // value created the item.
                    pointsMap.Push(point);
                }
            }

            legend.__items.Push(bins.toArray());
        }

        /// <summary>
        /// Colours are applied for both Color and ColorAndSymbol legends; shapes are applied only
        /// for Symbol legends.
        /// </summary>
        protected override void Populate(IPlotView2 renderer)
        {
            SortItems();

            if (LegendTypeChecker._isType(legend, LegendType.Color))
            {
                UpdateColors(renderer);
            }

            if (LegendTypeChecker._isType(legend, LegendType.ColorAndSymbol))
            {
                UpdateColors(renderer);
            }

            if (LegendTypeChecker._isType(legend, LegendType.Symbol))
            {
                UpdateShapes();
            }
            ApplyLegendAdopter(renderer);
        }

        private void UpdateColors(IPlotView2 renderer)
        {
            foreach (var item in legend.__items)
            {
                // A colour mapped to the item's value wins; only items without one draw from the
                // colour iterator, in item order.
                var color = GetValueColorProvider()._colorWithValue(item.Key);
                if (color == null)
                {
                    item._updateColor(NextColor(renderer));
                }
                else
                {
                    item._updateColor(color);
                }
            }
        }

        private IColor NextColor(IPlotView2 a)
        {
            return GetColorIterator(a).Next(true);
        }

        private void UpdateShapes()
        {
            foreach (var item in legend.__items)
            {
                // Symbols are looked up only in the first binding's plot providers, matched by the
                // item's value.
                var symbolDefinition = SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy()
                    .getSymbolDefinitionWithValue(
                        definitions.Get(0)._getPlotDefinition()._getSymbolDefinitionProviderList(),
                        item.Key);

                if (symbolDefinition == null)
                {
                    item._shape = NextShape();
                }
                else
                {
                    item._shape = symbolDefinition.SymbolType;
                }
            }

            // Rewinding the shared iterator makes the next shape assignment start again from the
            // first symbol.
            ResetShapes();
        }

        private string NextShape()
        {
            return GetSymbolIterator().Next(true).SymbolType;
        }

        private void ResetShapes()
        {
            GetSymbolIterator().reset();
        }

        /// <summary>
        /// The iterator is created lazily over the first provider that has any symbol definitions,
        /// then cached on the legend so successive calls share its position. If no provider has
        /// definitions, it stays null.
        /// </summary>
        private ISymbolDefinitionEnumerator GetSymbolIterator()
        {
            if (legend.__symbolDefinitionIterator == null)
            {
                foreach (var provider in definitions.Get(0)._getPlotDefinition()._getSymbolDefinitionProviderList())
                {
                    if (provider.symbolDefinitions.Count > 0)
                    {
                        legend.__symbolDefinitionIterator = new SymbolEnumerator(provider);
                        break;
                    }
                }
            }
            return legend.__symbolDefinitionIterator;
        }
    }
}
