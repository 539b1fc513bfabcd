/*
 * Builds legend entries for the data points of cartesian charts, one per distinct pair of series
 * value definition and aggregated data-field value. Prepare walks each legend definition's
 * matching plot views down through group, series and point views. It creates a LegendItemKey the
 * first time a key is seen, records every contributing point view in the legend's point-key map,
 * and then appends the new items to the legend. Populate works on the items already in the legend,
 * so it relies on Prepare having run first: items sharing a values name get one palette color
 * tinted by position, and then the legend adopter is applied.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using System;
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Options;

    /// <summary>
    /// The legend items, definitions and target legend used below come from the base class through
    /// this.legend and this.definitions.
    /// </summary>
    internal class SeriesPointBuilder : LegendBuilderBase2<PointCollection, IValueEncodedLegend, LegendItemKey> {
        public SeriesPointBuilder(PointCollection a, List<IValueEncodedLegend> b) : 
                base(a, b) {
        }

        protected override void Prepare(IPlotView2 a) {
            // Points holds only the items created during this call; duplicates across definitions
            // are prevented by the legend's point-key map, not by this list.
            PointBuildContext stringFormatterHolder = new PointBuildContext();
            stringFormatterHolder.Owner = this;
            // The formatter comes from the plugin collection of the first legend definition, so
            // definitions must hold at least one element.
            stringFormatterHolder.Formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()
                ._stringFormating(null, ArrayExtensions.Get<IValueEncodedLegend>(this.definitions, 0)._pluginCollection);
            stringFormatterHolder.Points = new List<LegendItemKey>();
            foreach (IValueEncodedLegend e in this.definitions) {
                SeriesBuildContext cartesianPlotOutputHolder = new SeriesBuildContext();
                cartesianPlotOutputHolder.Context = stringFormatterHolder;
                cartesianPlotOutputHolder.Definition = e;
                // Only plot views whose definition is the same object as this legend definition's
                // plot definition are visited, and null entries are skipped.
                foreach (ICartesianPlotView g in this.GetPlotViews(a, cartesianPlotOutputHolder.Definition)) {
                    if (g != null) {
                        if (cartesianPlotOutputHolder.Definition != null) {
                            // The group visitor delegate is built once per definition context and
                            // reused for every matching plot view.
                            IViewVisitor<ICartesianGroupView, IEventState> cartesianGroupViewHandler = cartesianPlotOutputHolder.PlotViewCallback;
                            if (cartesianGroupViewHandler == null) {
                                cartesianGroupViewHandler = cartesianPlotOutputHolder.PlotViewCallback =
                                    cartesianPlotOutputHolder.TraverseSeriesViews;
                            }

                            g._traverseCartesianGroupView<IEventState>(cartesianGroupViewHandler, null);
                        }
                    }
                }
            }

            // New items go after any items already in the legend, in the order their keys were
            // first met.
            ArrayExtensions.Push<LegendItemKey>(this.legend.__items, ArrayExtensions.toArray<LegendItemKey>(stringFormatterHolder.Points));
        }

        /// <summary>
        /// Colors depend on the items appended by Prepare, and the adopter runs after the colors
        /// are set.
        /// </summary>
        protected override void Populate(IPlotView2 a) {
            this.UpdateColors(a);
            this.ApplyLegendAdopter(a);
        }

        /// <summary>
        /// Matching uses reference equality of plot definitions; non-cartesian views are ignored,
        /// and the result is empty when nothing matches.
        /// </summary>
        private List<ICartesianPlotView> GetPlotViews(IPlotView2 a, ILegendDescriptor b) {
            List<ICartesianPlotView> c = new List<ICartesianPlotView>();
            ICartesianPlotView f = default(ICartesianPlotView);
            foreach (IPlotViewBase e in a._getPlotViews()) {
                if((object)e is ICartesianPlotView) {
                    f = e as ICartesianPlotView;
                    if ((object)f._getDefinition() == (object)b._getPlotDefinition()) {
                        ArrayExtensions.Push<ICartesianPlotView>(c, new[]{f});
                    }
                }
            }

            return c;
        }

        /// <summary>
        /// Uses the format string of the first data field definition and returns null when there
        /// are none, so the item gets no formatted value text.
        /// </summary>
        private string FormatLegendValue(AggregateValue a, IValueEncodedLegend b) {
            if (b._dataFieldDefinitions != null) {
                string c = null;
                if (b._dataFieldDefinitions.Count > 0) {
                    c = ArrayExtensions.Get<IDataFieldDefinition>(b._dataFieldDefinitions, 0)._format;
                    return this.FormatValue(a, c);
                }
            }

            return null;
        }

        /// <summary>
        /// A null format is replaced by the formatter's default for numbers or date-times; other
        /// kinds of value keep the null format.
        /// </summary>
        private string FormatValue(AggregateValue a, string b) {
            IFormatter c = StringFormatBuilders._defaultBuildInstringFormatBuilders()
                ._stringFormating(null, ArrayExtensions.Get<IValueEncodedLegend>(this.definitions, 0)._pluginCollection);
            if(c != null) {
                if(b == null) {
                    if(DataValueConverter.IsNumberValue(a)) {
                        b = c.defaultFormat(DataType.Number, false);
                    } else if(DataValueConverter.IsDateTimeValue(a)) {
                        b = c.defaultFormat(DataType.DateTime, false);
                    }
                }
            }

            return c.format(b, a, null);
        }

        private void UpdateColors(IPlotView2 a) {
            // Each non-empty group takes the next palette color. Item i of n gets tint ratio i/n,
            // so a group of four gets 0, 0.25, 0.5 and 0.75, and a single item gets 0.
            foreach(List<LegendItemKey> c in this.GroupItemsByValue()) {
                if(c.Count > 0) {
                    IColor d = this.NextColor(a);
                    int e = default(int), f = default(int);
                    e = 0;
                    f = c.Count;
                    for (; e < f; e += 1) {
                        ArrayExtensions.Get<LegendItemKey>(c, e)._updateColor(this.TintColor(d, e, f));
                    }
                }
            }
        }

        /// <summary>
        /// Items with a null key each form a group of their own; the rest are grouped by values
        /// name. Groups keep the order in which their first item appears.
        /// </summary>
        private List<List<LegendItemKey>> GroupItemsByValue() {
            Dictionary<string, List<LegendItemKey>> a = new Dictionary<string, List<LegendItemKey>>();
            List<List<LegendItemKey>> b = new List<List<LegendItemKey>>();
            foreach (LegendItemKey d in this.legend.__items) {
                if (d.Key() == null) {
                    ArrayExtensions.Push<List<LegendItemKey>>(b, new[]{new List<LegendItemKey>(){d}});
                } else {
                    string e = d._valuesName();
                    // The first item with a new name creates the group and adds it to the result;
                    // later items with that name join the same list.
                    if(DictionaryExtensions.GetOrDefault<string, List<LegendItemKey>>(a, e) == null)                    {
                        DictionaryExtensions.SetEntry<string, List<LegendItemKey>>(a, e, new List<LegendItemKey>());
                        ArrayExtensions.Push<List<LegendItemKey>>(b, new[]{DictionaryExtensions.GetOrDefault<string, List<LegendItemKey>>(a, e)});
                    }

                    ArrayExtensions.Push<LegendItemKey>(DictionaryExtensions.GetOrDefault<string, List<LegendItemKey>>(a, e), new[]{d});
                }
            }

            return b;
        }

        /// <summary>
        /// Falls back to the base color when the tint builder yields null.
        /// </summary>
        private IColor TintColor(IColor a, double b, double c) {
            IColor d = ColorUtilities._buildColorByTint(a, b / c);
            if((object)d != null) {
                return d;
            }

            return a;
        }

        private IColor NextColor(IPlotView2 a) {
            return this.GetColorIterator(a).Next(true);
        }

        /// <summary>
        /// State shared by every definition during one Prepare call: the builder, the formatter
        /// handed to each new item, and the new items.
        /// </summary>
        private sealed class PointBuildContext {
            public SeriesPointBuilder     Owner;
            public IFormatter     Formatter;
            public List<LegendItemKey>     Points;
        }

        /// <summary>
        /// Per-definition state; the two visitor fields cache delegates so they are built only
        /// once.
        /// </summary>
        private sealed class SeriesBuildContext {
            public IValueEncodedLegend     Definition;
            public PointBuildContext     Context;
            public IViewVisitor<ICartesianSeriesView, IEventState>     CartesianSeriesCallback;
            public IViewVisitor<ICartesianGroupView, IEventState>     PlotViewCallback;

            /// <summary>
            /// Visits each series view of a group, building the point visitor delegate on first use
            /// and reusing it afterwards.
            /// </summary>
            internal void TraverseSeriesViews(ICartesianGroupView e, IEventState f) {
                IViewVisitor<ICartesianSeriesView, IEventState> seriesViewHandler = this.CartesianSeriesCallback;
                if(((object)seriesViewHandler) == ((object)null)) {
                    seriesViewHandler = this.CartesianSeriesCallback = this.TraversePointViews;
                }

                e._traverseCartesianSeriesView<IEventState>(seriesViewHandler, null);
            }

            internal void TraversePointViews(ICartesianSeriesView e, IEventState f) {
                // The series value definition is the first part of every key built for this
                // series.
                string m = e.valueDefinition;
                foreach (ICartesianPointView i in e._getCartesianPointViews()) {
                    string j = default(string);
                    if(i._isEmptyModel() != true) {
                        AggregateValue k = null;
                        if(this.Definition._dataFieldDefinitions != null) {
                            if(this.Definition._dataFieldDefinitions.Count > 0) {
                                // Aggregates the point by the first data field with the default
                                // aggregate. The text form in j, together with m, decides which
                                // legend item the point joins; with no data fields j stays null.
                                k = i._getAggregateValue(ArrayExtensions.Get<IDataFieldDefinition>(this.Definition._dataFieldDefinitions, 0)._dataField, default(Aggregate));
                                j = (AggregateValue)("") + k;
                            }
                        }

                        AggregateValue a1 = LegendItemKey._generateKey(m, j);
                        // A missing map entry means the key is new to the legend, so the item is
                        // created, queued for appending, registered with an empty point list and
                        // given a symbol.
                        List<IChartPointView> n = this.Context.Owner.legend._dataPointKeysMap._get(a1);
                        if(((object)n) == ((object)null)) {
                            n = new List<IChartPointView>();
                            LegendItemKey p = default(LegendItemKey);
                            string r = default(string);
                            r = this.Context.Owner.FormatLegendValue(k, this.Definition);
                            p = new LegendItemKey(this.Context.Owner.legend, m, j, r, this.Context.Formatter);
                            ArrayExtensions.Push<LegendItemKey>(this.Context.Points, new[]{p});
                            this.Context.Owner.legend._dataPointKeysMap._set(a1, n);
                            p._setSymbol(this.Context.Owner.BuildLegendSymbol());
                        }

                        // Every non-empty point is recorded under its key, so each legend item can
                        // reach the point views it stands for.
                        ArrayExtensions.Push<IChartPointView>(n, new IChartPointView[]{i});
                        continue;
                    }

                    // Empty points build their key with a null value text, so it depends on the
                    // series value definition alone.
                    AggregateValue a2 = LegendItemKey._generateKey(m, j);
                    List<IChartPointView> l = this.Context.Owner.legend._dataPointKeysMap._get(a2);
                    if(((object)l) == ((object)null)) {
                        l = new List<IChartPointView>();
                    }

                    ArrayExtensions.Push<IChartPointView>(l, new IChartPointView[]{i});
                }
            }
        }
    }

    /// <summary>
    /// List of RuleLegendItem entries; the constructor only passes its arguments to the base list.
    /// </summary>
    internal class SeriesCollection : ChartItemListBase<RuleLegendItem> {
        public SeriesCollection(ILegend a, ILegend b) : 
                base(a, b) {
        }
    }

    /// <summary>
    /// Item collection type for SeriesPointBuilder, holding LegendItemKey entries with no members
    /// beyond the base list.
    /// </summary>
    internal class PointCollection : ChartItemListBase<LegendItemKey> {
        public PointCollection(ILegend a, ILegend b) : 
                base(a, b) {
        }
    }
}
