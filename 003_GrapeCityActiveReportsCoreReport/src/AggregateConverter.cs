/*
 * Rewrites a chart value expression so it is wrapped in the aggregate function picked by a legacy
 * aggregate type. Convert leaves null, constant and no-aggregate inputs as they are, and builds a
 * Max-minus-Min expression for Range. Otherwise it puts the function name in front of the
 * expression. Compound and function expressions first pass through UpdateCompoundExpression and
 * UpdateFunctionExpression, which unwrap inner Sum, Min, Max or Avg calls so the new aggregate is
 * not nested inside an old one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class AggregateConverter
    {
        /// <summary>
        /// b is the aggregate to apply and c is used only when b is None. When d is given, it is
        /// appended as a quoted second argument: a = "=Fields!V.Value", b = Sum and d = "G" give
        /// "=Sum(Fields!V.Value,\"G\")".
        /// </summary>
        public static ExpressionInfo Convert(ExpressionInfo a, Legacy.Definition.AggregateType b,
            Legacy.Definition.AggregateType c = Legacy.Definition.AggregateType.Sum, string d = null)
        {
            if (a == null) return ExpressionInfo.EmptyString;
            if (a.IsConstant) return a;

            if (b != Legacy.Definition.AggregateType.None)
            {
                // Range joins two recursive calls after trimming the leading '=' from each, so a
                // plain field x gives "=Max(x) - Min(x)".
                if (b == Legacy.Definition.AggregateType.Range)
                    return ExpressionInfo.FromString
                        ("=" + Convert(a, Legacy.Definition.AggregateType.Max).Expression.TrimStart('=') +
                         " - " + Convert(a, Legacy.Definition.AggregateType.Min).Expression.TrimStart('='));

                var aggregateMethod = GetAggregateMethod(b);

                if (a is CompoundExpressionInfo compound)
                    return ExpressionInfo.FromString
                        ("=" + aggregateMethod + UpdateCompoundExpression(compound, b).Expression);

                // The inner call is unwrapped first, so "=Sum(x)" with b = Avg gives "=Avg(x)",
                // not "=Avg(Sum(x))".
                if (a is FunctionExpressionInfo function)
                    return d != null
                        ? ExpressionInfo.FromString("=" + aggregateMethod + "(" + UpdateFunctionExpression(function, b).Expression + ",\"" + d + "\")")
                        : ExpressionInfo.FromString("=" + aggregateMethod + "(" + UpdateFunctionExpression(function, b).Expression + ")");

                return d != null
                    ? ExpressionInfo.FromString("=" + aggregateMethod + "(" + a.Expression.TrimStart('=') + ",\"" + d + "\")")
                    : ExpressionInfo.FromString("=" + aggregateMethod + "(" + a.Expression.TrimStart('=') + ")");
            }

            // This is reached only when b is None. The recursive call passes None as its own
            // fallback, so at most one retry happens, and with the default c a None aggregate
            // becomes Sum.
            if (c != Legacy.Definition.AggregateType.None)
                return Convert(a, c, Legacy.Definition.AggregateType.None, d);

            return a;
        }

        static string[] commonMethods = { "Sum", "Min", "Max", "Avg" };

        /// <summary>
        /// Rebuilds a binary expression from the bottom up: nested compounds recurse, and function
        /// operands are unwrapped. Other operands, the result type and the operator are kept.
        /// </summary>
        private static CompoundExpressionInfo UpdateCompoundExpression(CompoundExpressionInfo a, Legacy.Definition.AggregateType b)
        {
            var infoLeft = a.InfoLeft;
            var infoRight = a.InfoRight;

            if (infoLeft is CompoundExpressionInfo leftCompound)
                infoLeft = UpdateCompoundExpression(leftCompound, b);

            if (infoRight is CompoundExpressionInfo rightCompound)
                infoRight = UpdateCompoundExpression(rightCompound, b);

            if (infoLeft is FunctionExpressionInfo leftFunction)
                infoLeft = UpdateFunctionExpression(leftFunction, b);

            if (infoRight is FunctionExpressionInfo rightFunction)
                infoRight = UpdateFunctionExpression(rightFunction, b);

            return new CompoundExpressionInfo("", a.ResultType, infoLeft, infoRight, a.OperatorType);
        }

        private static ExpressionInfo UpdateFunctionExpression(FunctionExpressionInfo a, Legacy.Definition.AggregateType b)
        {
            var aggregateMethod = GetAggregateMethod(b);
            // A call is unwrapped to its first argument if it already uses the target function, or
            // if it is a common method and the target name is not empty. For example, Max(y) under
            // Count becomes y, but Count(y) under Sum stays as it is.
            if (a.MethodName == aggregateMethod ||
                commonMethods.Contains(a.MethodName) && aggregateMethod != string.Empty)
                return ExpressionInfo.FromString(a.Arguments.First().Expression);

            return a;
        }

        private static string GetAggregateMethod(Legacy.Definition.AggregateType a)
        {
            // Count and CountOfAll both map to Count, and List maps to First. None and any
            // unlisted value give an empty name.
            switch (a)
            {
                case Legacy.Definition.AggregateType.None:
                    return "";
                case Legacy.Definition.AggregateType.Average:
                    return "Avg";
                case Legacy.Definition.AggregateType.Count:
                    return "Count";
                case Legacy.Definition.AggregateType.CountOfAll:
                    return "Count";
                case Legacy.Definition.AggregateType.CountDistinct:
                    return "CountDistinct";
                case Legacy.Definition.AggregateType.List:
                    return "First";
                case Legacy.Definition.AggregateType.Max:
                    return "Max";
                case Legacy.Definition.AggregateType.Min:
                    return "Min";
                case Legacy.Definition.AggregateType.PopulationStandardDeviation:
                    return "StDevP";
                case Legacy.Definition.AggregateType.PopulationVariance:
                    return "VarP";
                case Legacy.Definition.AggregateType.StandardDeviation:
                    return "StDev";
                case Legacy.Definition.AggregateType.Sum:
                    return "Sum";
                case Legacy.Definition.AggregateType.Variance:
                    return "Var";
                case Legacy.Definition.AggregateType.Last:
                    return "Last";
                default:
                    return "";
            }
        }
    }
}
