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
                ._dataPointsPolicy(lkr, plugins, labels)
                ._getPointViews(renderer, lkr);

            bins = new List<PointLegendItem>();

            foreach (var fieldDefinition in lks)
            {
                foreach (var point in groups)
                {
                    if (point._isEmptyModel()) continue;
                    if (point._getPlotView()._getDefinition() != fieldDefinition._getPlotDefinition()) continue;

                    var v = ReadValue(point, fieldDefinition);
                    var pointKey = v;
                    var pointsMap = lkr._dataPointKeysMap._get(pointKey);
                    var x = default(PointLegendItem);

                    if (pointsMap == null)
                    {
                        pointsMap = new List<IChartPointView>();
                        lkr._dataPointKeysMap._set(pointKey, pointsMap);
                        var displayName = format != null
                            ? format.format(fieldDefinition._getFieldDefinition()._format, pointKey, null)
                            : pointKey.toString();

                        x = new PointLegendItem(lkr, displayName, pointKey, pointKey, format);
                        x._setSymbol(lkt());
                        bins.Push(x);
                    }

                    pointsMap.Push(point);
                }
            }

            lkr.__items.Push(bins.toArray());
        }

        protected override void Populate(IPlotView2 renderer)
        {
            lkp();

            if (lkr._isType(LegendType.Color))
            {
                UpdateColors(renderer);
            }

            if (lkr._isType(LegendType.ColorAndSymbol))
            {
                UpdateColors(renderer);
            }

            if (lkr._isType(LegendType.Symbol))
            {
                UpdateShapes();
            }
            lku(renderer);
        }

        private void UpdateColors(IPlotView2 renderer)
        {
            foreach (var item in lkr.__items)
            {
                var color = lkw()._colorWithValue(item.Key);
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
            return lkv(a)._next(true);
        }

        private void UpdateShapes()
        {
            foreach (var item in lkr.__items)
            {
                var symbolDefinition = SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy()
                    .getSymbolDefinitionWithValue(
                        lks.Get(0)._getPlotDefinition()._getSymbolDefinitionProviderList(),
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

        private ISymbolDefinitionEnumerator GetSymbolIterator()
        {
            if (lkr.__symbolDefinitionIterator == null)
            {
                foreach (var provider in lks.Get(0)._getPlotDefinition()._getSymbolDefinitionProviderList())
                {
                    if (provider.symbolDefinitions.Count > 0)
                    {
                        lkr.__symbolDefinitionIterator = new SymbolEnumerator(provider);
                        break;
                    }
                }
            }
            return lkr.__symbolDefinitionIterator;
        }
    }
}
