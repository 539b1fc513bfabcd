/*
 * Maps Aggregate enum values to shared aggregator instances, so callers can look up an aggregation
 * by key or list the registered keys. Both public methods go through GetFunctions, which builds
 * the lookup store on first use and returns that same store on every later call. The store is
 * built while a static lock is held, so concurrent first calls publish a single store. Each key is
 * a cast of a ChartDataLoader.GetIntValue result, not a named enum member.
 */
using System.Collections.Generic;
using Aggregate = GrapeCity.DataVisualization.Options.Aggregate;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AggregateFunctionRegistry
    {
        /// <summary>
        /// Null until the first GetFunctions call fills it; after that, the shown code never
        /// replaces it.
        /// </summary>
        private IValueStore<Aggregate, IValueAggregator> functions;

        public IValueAggregator _getAggregateFunction(Aggregate aggregate)
        {
            return GetFunctions()._get(aggregate);
        }

        public List<Aggregate> _getAggregateKeys()
        {
            return GetFunctions()._keys;
        }

        /// <summary>
        /// The null check sits inside the lock, so two threads racing on the first call cannot both
        /// build and assign a store.
        /// </summary>
        private IValueStore<Aggregate, IValueAggregator> GetFunctions()
        {
            var result = default(IValueStore<Aggregate, IValueAggregator>);
            lock (syncRoot)
            {
                if (functions == null)
                {
                    var map = new IValueStore<Aggregate, IValueAggregator>();
                    // Each _set pairs a key cast from a ChartDataLoader integer with a static
                    // singleton aggregator. Every lookup shares these instances, so they must not
                    // hold per-call state.
                    map._set((Aggregate)ChartDataLoader.GetIntValue(3), SumAggregate._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(0), FirstNonEmptyAggregate._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(25), PopulationStandardDeviationAggregate._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(19), SampleStandardDeviationAggregate._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(14), ReciprocalMeanAggregate._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(27), ExtremumAggregate._minAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(56), CountAggregate._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(1), SumAggregator._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(57), DistinctCountAggregate._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(21), ExtremumAggregate._maxAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(6), PopulationVarianceAggregate._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(26), VarianceAggregator._defaultAggregate);
                    map._set((Aggregate)ChartDataLoader.GetIntValue(20), RangeAggregate._defaultAggregate);
                    // Assigned only after every _set call has run, so no caller can receive a
                    // partly filled store.
                    functions = map;
                }

                result = functions;
            }

            return result;
        }

        public static AggregateFunctionRegistry _defaultAggregateFunctions = new AggregateFunctionRegistry();
        private static readonly object syncRoot = new object();
    }
}
