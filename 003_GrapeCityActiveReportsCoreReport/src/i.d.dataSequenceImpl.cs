/*
 * Turns a list of parsed filter elements into a chain of list filters and applies them in order.
 * FilterPipeline maps each element by interface (index, range or condition) to a step made by an
 * abstract factory method that subclasses supply, and feeds each step's output into the next.
 * ExpressionFilter2 is one condition step. It keeps the items for which an ExpressionEvaluator2,
 * built from the condition text, passes a boolean test.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// 絞り込み条件の基底クラス。
    /// </summary>
    /// <typeparam name="T0">絞り込み対象。</typeparam>
    internal abstract class FilterStep<T0> : IListFilter<T0>
    {
        /// <summary>
        /// 絞り込みを行う。
        /// </summary>
        /// <param name="items">絞り込み対象値。</param>
        /// <returns>絞り込み対象値</returns>
        public abstract System.Collections.Generic.List<T0> _filter(System.Collections.Generic.List<T0> items);

        /// <summary>
        /// Protected, so only subclasses can create instances.
        /// </summary>
        protected FilterStep()
        {
        }
    }

    /// <summary>
    /// 条件式に一致するかで結果が求まる条件。
    /// </summary>
    /// <typeparam name="T0">一致比較対象。</typeparam>
    internal class ExpressionFilter2<T0> : FilterStep<T0> where T0 : IChartPointView
    {
        /// <summary>
        /// Built once from the condition text and reused for every item that is filtered.
        /// </summary>
        private readonly IExpressionEvaluator2 evaluator;

        /// <summary>
        /// 初期化する。
        /// </summary>
        /// <param name="condition">条件。</param>
        public ExpressionFilter2(string condition)
        {
            evaluator = new ExpressionEvaluator2(condition);
        }

        /// <summary>
        /// 絞り込みを行う。
        /// </summary>
        /// <param name="items">絞り込み対象値。</param>
        /// <returns>絞り込み対象値</returns>
        public override System.Collections.Generic.List<T0> _filter(System.Collections.Generic.List<T0> items)
        {
            // Keeps only the items for which Matches returns true.
            return ArrayExtensions.filter(items, Matches);
        }

        private bool Matches(T0 item)
        {
            // Items that do not implement IPointPathResolver are never evaluated and get the fixed
            // ChartDataLoader.GetIntValue(0) test.
            if (item is IPointPathResolver)
            {
                // The evaluator result is converted to bool, mapped to 1 or 0, and then compared
                // with a loader value.
                return (PolygonHelper.ConvertToBool(evaluator._evaluate((IPointPathResolver)(object)item)) ? 1 : 0) > ChartDataLoader.GetIntValue(0);
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }
    }

    /// <summary>
    /// 値Criterionによる絞り込みの生成器。
    /// </summary>
    /// <typeparam name="T0">比較対象。</typeparam>
    internal abstract class FilterPipeline<T0>
    {
        /// <summary>
        /// Stored as given. It must not be null by the time _build runs, because CreateSteps
        /// iterates over it with foreach.
        /// </summary>
        private readonly System.Collections.Generic.List<IFilterElement> criteria;

        /// <summary>
        /// Index条件を生成する。
        /// </summary>
        /// <param name="index">添字</param>
        /// <returns>Index条件</returns>
        protected abstract LimitFilter<T0> CreateValueStep(double index);

        /// <summary>
        /// 範囲条件を生成する。
        /// </summary>
        /// <returns>範囲値</returns>
        protected abstract StepRangeFilter<T0> CreateRangeStep(double? start, double? end = default(double?), double? step = default(double?));

        /// <summary>
        /// 条件式による絞り込み条件を生成する。
        /// </summary>
        /// <param name="condition">条件式</param>
        /// <returns>条件式による絞り込み条件</returns>
        protected abstract FilterStep<T0> CreateConditionStep(string condition);

        public FilterPipeline(System.Collections.Generic.List<IFilterElement> elements)
        {
            criteria = elements;
        }

        /// <summary>
        /// 絞り込みを行う。
        /// </summary>
        /// <param name="items">絞り込み対象値。</param>
        /// <returns>絞り込み対象値</returns>
        public System.Collections.Generic.List<T0> _build(System.Collections.Generic.List<T0> items)
        {
            // Steps are rebuilt on every call, so each call works with fresh filter objects.
            System.Collections.Generic.List<IListFilter<T0>> steps = CreateSteps(criteria);
            System.Collections.Generic.List<T0> result = items;
            foreach (IListFilter<T0> step in steps)
            {
                // Once a step returns null, the remaining steps are skipped and null is returned.
                // With three steps where the second returns null, the third never runs.
                if (result != null)
                {
                    result = step._filter(result);
                }
                else
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Criterion一覧を絞り込み条件一覧に変換する。
        /// </summary>
        /// <param name="elements">Criterion一覧</param>
        /// <returns>条件一覧</returns>
        protected System.Collections.Generic.List<IListFilter<T0>> CreateSteps(System.Collections.Generic.List<IFilterElement> elements)
        {
            System.Collections.Generic.List<IListFilter<T0>> steps = new System.Collections.Generic.List<IListFilter<T0>>();
            // Interfaces are checked in a fixed order. An element implementing several of them
            // gets only the first matching step, and an element implementing none is skipped.
            foreach (IFilterElement element in elements)
            {
                if (element is IIndexCondition)
                {
                    IIndexCondition indexCondition = (IIndexCondition)(object)element;
                    ArrayExtensions.Push(steps, new IListFilter<T0>[] { CreateValueStep(indexCondition._index) });
                }
                else
                {
                    if (element is IRangeCondition)
                    {
                        IRangeCondition rangeCondition = (IRangeCondition)(object)element;
                        // Null start, end or step values are passed to the subclass unchanged.
                        ArrayExtensions.Push(steps, new IListFilter<T0>[] { CreateRangeStep(rangeCondition._start, rangeCondition.End, rangeCondition.Step) });
                    }
                    else
                    {
                        if (element is ICondition)
                        {
                            ICondition condition = (ICondition)(object)element;
                            ArrayExtensions.Push(steps, new IListFilter<T0>[] { CreateConditionStep(condition._condition) });
                        }
                    }
                }
            }
            // Steps are in the same order as the elements, which sets the order in which _build
            // applies them.
            return steps;
        }
    }
}
