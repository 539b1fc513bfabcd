/*
 * Combines several legends into one composite legend that presents itself through the same legend
 * interfaces. The constructor concatenates the children's labels and ORs their kind flags
 * together, while the adopter, option and definition lookups delegate to the first child. Init
 * initializes every child first and then collects the items of each itemized child into the shared
 * item list, so _items() stays empty until Init runs. The related plot views are those whose
 * definition belongs to any child, whether that child carries one definition or an overlay of
 * several.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Chart;

    internal class LegendContainerComponent : ILegendsHost, ILegend, IInterfaceQuery, IItemizedLegend
    {
        private int _kind;

        public List<ILegend> _legends { get; private set; }

        public List<string> _labels { get; private set; }

        public List<LegendItemBase> __items { get; private set; }

        public LegendContainerComponent(List<ILegend> legends)
        {
            this._legends = legends;

            this.__items = new List<LegendItemBase>();

            // Labels are gathered in child order, starting from an empty list, so an empty child
            // list yields no labels.
            this._labels = ArrayExtensions.reduce<List<string>, ILegend>(legends, (acc, cur) => ArrayExtensions.concat<string>(acc, cur._labels), ArrayExtensions.asArray<string>(new List<string>()));

            this._kind = 0;

            foreach (var legend in legends)
            {
                this._applyKind(legend.Kind());
            }
        }

        public ILegendAdopter _getLegendAdopter()
        {
            if ((this._legends.Count <= 0))
            {
                return null;
                }
            else
                {
                return ArrayExtensions.Get(this._legends, 0)._getLegendAdopter();
                }
        }

        public LegendVisualType _visualType()
        {
            return this._getDefinition()._legendVisualType;
        }

        public void _applyKind(int kind)
        {
            // Kinds are combined as bit flags, so kinds 1 and 2 give 3.
            this._kind |= kind;
        }

        public int Kind()
        {
            return this._kind;
        }

        public bool _getAvailable()
        {
            return true;
        }

        public LegendOption3 _getOption()
        {
            if ((this._legends.Count <= 0))
            {
                return null;
                }
            else
                {
                return ArrayExtensions.Get(this._legends, 0)._getDefinition()._getLegendOption();
                }
        }

        public ILegendDescriptor _getDefinition()
        {
            // Unlike the option and adopter lookups, this one has no empty check, so it needs at
            // least one child legend; _visualType depends on it as well.
            return ArrayExtensions.Get(this._legends, 0)._getDefinition();
        }

        public List<LegendItemBase> _items()
        {
            return this.__items;
        }

        public List<IPlotViewBase> _findRelatedPlotViews(IPlotView2 renderer)
        {
            ILegendDefinitionHost definition = null;
            // Holds the plot definitions of every child, and a plot view is kept only if its
            // definition appears in this list.
            var IAdopterfits = new List<IPlotDefinition2>();
            foreach (var legend in this._legends)
            {
                if ((!(legend as ILegendDefinitionHost == null)))
                {
                    definition = legend as ILegendDefinitionHost;
                    ArrayExtensions.Push(IAdopterfits, new IPlotDefinition2[] { definition._getDefinition()._getPlotDefinition() });
                }
                else
                {
                    if ((!(legend as IOverlayLegend == null)))
                    {
                        var definitions = ArrayExtensions.Map<IPlotDefinition2, ILegendDescriptor>((legend as IOverlayLegend)._definitions, d => d._getPlotDefinition());

                        ArrayExtensions.Push(IAdopterfits, ArrayExtensions.toArray<IPlotDefinition2>(definitions));
                    }
                }
            }

            return ArrayExtensions.filter<IPlotViewBase>(renderer._getPlotViews(), p => ArrayExtensions.indexOf<IPlotDefinition2>(IAdopterfits, p._getDefinition()) >= 0);
        }

        public void _refresh(IPlotView2 renderer)
        {
            foreach (var legend in this._legends)
            {
                legend._refresh(renderer);
            }
        }

        public void Init(IPlotView2 renderer)
        {
            foreach (var legend in this._legends)
            {
                legend.Init(renderer);
            }

            foreach (var legend in this._legends)
            {
                if ((!(legend as IItemizedLegend == null)))
                {
                    var IAdopterhost = legend as IItemizedLegend;
                    // Each Init call appends the children's items to __items without clearing it
                    // first.
                    ArrayExtensions.Push(__items, ArrayExtensions.toArray<LegendItemBase>(IAdopterhost._items()));
                }
            }
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // Only the legend-container interface name resolves to this object; any other name
            // returns null.
            if ((name == QueryInterface.LEGENDCONTAINER))
                {
                return this;
                }

            return null;
        }
    }
}
