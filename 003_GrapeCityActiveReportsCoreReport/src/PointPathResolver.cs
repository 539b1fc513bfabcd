/*
 * Supplies the filter steps that select chart point views for a point path, one step kind for each
 * form: a single index, a stepped index range, or a condition expression.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Picks the point views a point path names: by index, by index range, or by condition.
    /// </summary>
    internal class PointPathResolver : FilterPipeline<IChartPointView>
    {
        public PointPathResolver(List<IFilterElement> elements) : base(elements)
        {
        }

        /// <summary>
        /// The index arrives as a double and goes to LimitFilter unchanged.
        /// </summary>
        protected override LimitFilter<IChartPointView> CreateValueStep(double index)
        {
            return new LimitFilter<IChartPointView>(index);
        }

        /// <summary>
        /// Start, end and step are each optional and passed on as null when absent.
        /// </summary>
        protected override StepRangeFilter<IChartPointView> CreateRangeStep(double? start, double? end = default(double?), double? step = default(double?))
        {
            return new StepRangeFilter<IChartPointView>(start, end, step);
        }

        /// <summary>
        /// The condition text goes to ExpressionFilter2 as given.
        /// </summary>
        protected override FilterStep<IChartPointView> CreateConditionStep(string condition)
        {
            return new ExpressionFilter2<IChartPointView>(condition);
        }
    }
}
