/*
 * Builds a readable label for a chart expression. A bare field name is split into words, and an
 * aggregate over a field becomes the split name followed by the aggregate's enum name in
 * parentheses. Anything else comes back as the raw expression text.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using GrapeCity.Enterprise.Data.DataEngine.Aggregates;
using GrapeCity.Enterprise.Data.DataEngine.Expressions;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering
{
    public static class ExpressionInfoExtensions
    {
        public static string GetDisplayName(this ExpressionInfo exp)
        {
            if (exp.IsEmptyString)
                return "stubField";

            var field = exp.GetFieldName();
            if (!string.IsNullOrEmpty(field))
            {
                // A space is inserted between any non-capital, non-space character and the capital
                // after it: TotalSales gives Total Sales, orderID gives order ID.
                return Regex.Replace(field, @"([^A-Z ])([A-Z])", "$1 $2", RegexOptions.Compiled).Trim();
            }

            var aggregate = exp.GetAggregateFunction();
            if (aggregate != AggregateFunction.None)
            {
                field = exp.Children().FirstOrDefault()?.GetFieldName();
                if (!string.IsNullOrEmpty(field))
                {
                    field = Regex.Replace(field, @"([^A-Z ])([A-Z])", "$1 $2", RegexOptions.Compiled).Trim();
                    return $"{field} ({aggregate})";
                }
            }

            return exp.Expression;
        }
    }
}
