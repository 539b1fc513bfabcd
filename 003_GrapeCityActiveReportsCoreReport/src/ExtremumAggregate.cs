/*
 * Finds the largest or smallest value in a list by folding it through Pick, with the direction set
 * by the comparer. Pick compares only values whose DoubleHelper.TypeOf names fall into compatible
 * groups, and otherwise keeps or substitutes values by fixed rules. The fold starts from null, so
 * the first non-null value becomes the first pick, and a list with no non-null values yields null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ExtremumAggregate : IValueAggregator
    {
        private readonly ValueComparer comparer;

        public ExtremumAggregate(ValueComparer comparer)
        {
            this.comparer = comparer;
        }

        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            return AggregateHelper._reduce<AggregateValue>(items, accessor, Pick, null);
        }

        /// <summary>
        /// With values 3 and 5, this comparer gives 3 &lt; 5, which is true, so 5 replaces 3; the
        /// min comparer gives 3 &gt; 5, which is false, so 3 stays.
        /// </summary>
        public static readonly ExtremumAggregate _maxAggregate = new ExtremumAggregate((left, right) => left < right);
        public static readonly ExtremumAggregate _minAggregate = new ExtremumAggregate((left, right) => left > right);

        private AggregateValue Pick(AggregateValue current, AggregateValue value)
        {
            if (value == null)
            {
                return current;
            }

            var candidate = value;
            // ScriptDate values are replaced by their valueOf result before the type check, so
            // dates are compared as that value.
            if (value.Value is ScriptDate)
            {
                candidate = (AggregateValue) value.valueOf();
            }

            var currentType = DoubleHelper.TypeOf(current);
            var candidateType = DoubleHelper.TypeOf(candidate);

            // The first non-null value seen becomes the pick, whatever its type name.
            if (current == null)
            {
                return candidate;
            }

            if (currentType == TextResources.DecodeText("丳", 60277))
            {
                if (candidateType == TextResources.DecodeText("丳", 60277) || candidateType == TextResources.DecodeText("乮", 63673))
                {
                    // A NaN current is always replaced by a candidate of either accepted type
                    // name, so NaN does not survive once such a value follows it.
                    if (!DoubleHelper.isNaN((double) current)
                        && !comparer(current, candidate))
                    {
                        return current;
                    }

                    return candidate;
                }

                return current;
            }

            if (currentType == TextResources.DecodeText("乮", 63673))
            {
                if (candidateType == TextResources.DecodeText("丳", 60277))
                {
                    // A current of the second checked type name is measured as
                    // ChartDataLoader.GetDoubleValue(1) when DataValueConverter.ToBoolean is true,
                    // and as GetDoubleValue(0) otherwise. A candidate equal to that number still
                    // wins, so ties go to the candidate.
                    if (DataValueConverter.ToBoolean(current))
                    {
                        if (!comparer((AggregateValue) ChartDataLoader.GetDoubleValue(1), candidate)
                            && (AggregateValue) ChartDataLoader.GetDoubleValue(1) != candidate)
                        {
                            return current;
                        }

                        return candidate;
                    }

                    if (!comparer((AggregateValue) ChartDataLoader.GetDoubleValue(0), candidate)
                        && (AggregateValue) ChartDataLoader.GetDoubleValue(0) != candidate)
                    {
                        return current;
                    }

                    return candidate;
                }

                if (candidateType != TextResources.DecodeText("乮", 63673) || !comparer(current, candidate))
                {
                    return current;
                }

                return candidate;
            }

            // Values of the third checked type name are compared only with each other; any other
            // candidate falls through to the rules below.
            if (currentType == TextResources.DecodeText("丱", 58027))
            {
                if (candidateType == TextResources.DecodeText("丱", 58027))
                {
                    if (!comparer(current, candidate))
                    {
                        return current;
                    }

                    return candidate;
                }
            }

            // Reached when current has none of the three checked type names, or has the third with
            // a mismatched candidate; a candidate of the first or second type name then takes
            // over.
            if (candidateType == TextResources.DecodeText("丳", 60277) || candidateType == TextResources.DecodeText("乮", 63673))
            {
                return candidate;
            }

            // A candidate with any of these four type names turns the pick into
            // ChartDataLoader.GetDoubleValue(2); any other candidate leaves current unchanged.
            if (candidateType == TextResources.DecodeText("丱", 58027) || candidateType == TextResources.DecodeText("丳", 62790) || candidateType == TextResources.DecodeText("乭", 62371) ||
                candidateType == TextResources.DecodeText("丳", 59628))
            {
                return (AggregateValue) ChartDataLoader.GetDoubleValue(2);
            }

            return current;
        }
    }
}
