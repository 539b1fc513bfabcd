/*
 * Builds expression trees out of closures: each factory wraps a lambda that takes a scope, and
 * inner nodes evaluate their children with the same scope. Aggregates are the exception: they
 * evaluate their value once for each row scope that GetRows returns. Arithmetic runs in decimal
 * with the invariant culture, and joining text uses the current culture. Function names are
 * resolved when Call builds the node, so an unknown name fails while parsing rather than when the
 * node is evaluated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// A parsed expression. Functions: the aggregates Sum, Count, Avg, Min, Max, First and Last
    /// (value, optional scope name), CountRows([scope]) and RowNumber([scope]).
    /// </summary>
    internal sealed class ExpressionNode
    {
        /// <summary>
        /// The node's whole behaviour: a factory builds it once, and it runs on every Evaluate.
        /// </summary>
        private readonly Func<IExpressionScope, object> _evaluate;

        private ExpressionNode(Func<IExpressionScope, object> evaluate)
        {
            _evaluate = evaluate;
        }

        public object Evaluate(IExpressionScope scope) => _evaluate(scope);

        public static ExpressionNode Constant(object value) => new ExpressionNode(_ => value);

        /// <summary>
        /// A DBNull field value becomes null, so arithmetic on it returns null and aggregates skip
        /// it.
        /// </summary>
        public static ExpressionNode Field(string name) => new ExpressionNode(s => NullIfDb(s.GetField(name)));

        public static ExpressionNode Parameter(string name) => new ExpressionNode(s => s.GetParameter(name));

        public static ExpressionNode Global(string name) => new ExpressionNode(s => s.GetGlobal(name));

        public static ExpressionNode Binary(char op, ExpressionNode left, ExpressionNode right)
        {
            return new ExpressionNode(s =>
            {
                var a = left.Evaluate(s);
                var b = right.Evaluate(s);
                // '&' always joins text, and a null side adds an empty string: "Total " & Nothing
                // gives "Total ".
                if (op == '&')
                    return ToText(a) + ToText(b);
                // '+' joins text when either side is a string: "3" + 4 gives "34", not 7.
                if (op == '+' && (a is string || b is string) && !(IsNumber(a) && IsNumber(b)))
                    return ToText(a) + ToText(b);
                if (a == null || b == null)
                    return null;
                // Any other values go through decimal, so 7 / 2 gives 3.5; a zero divisor makes
                // the decimal division throw DivideByZeroException.
                var x = Convert.ToDecimal(a, CultureInfo.InvariantCulture);
                var y = Convert.ToDecimal(b, CultureInfo.InvariantCulture);
                switch (op)
                {
                    case '+': return x + y;
                    case '-': return x - y;
                    case '*': return x * y;
                    default: return x / y;
                }
            });
        }

        public static ExpressionNode Call(string name, IList<ExpressionNode> args)
        {
            // Evaluates the optional scope-name argument at the given index in the current scope;
            // when there is no such argument it gives null, which GetRows takes to mean the
            // current scope.
            Func<IExpressionScope, string> scopeArg(int index) => s => args.Count > index ? (string)args[index].Evaluate(s) : null;
            switch (name.ToLowerInvariant())
            {
                case "countrows":
                    return new ExpressionNode(s => s.GetRows(scopeArg(0)(s)).Count());
                case "rownumber":
                    // RowNumber ignores any arguments and returns the current scope's 1-based
                    // number.
                    return new ExpressionNode(s => s.RowNumber);
                case "sum":
                    // Sum and Count over no values give 0, while Avg, Min and Max give null, and
                    // First and Last give null through their default.
                    return Aggregate(args, values => values.Aggregate(0m, (total, v) => total + Convert.ToDecimal(v, CultureInfo.InvariantCulture)));
                case "count":
                    return Aggregate(args, values => values.Count);
                case "avg":
                    return Aggregate(args, values => values.Count == 0 ? null : values.Average(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture)));
                case "min":
                    // Orders the values with the non-generic default comparer and takes the first:
                    // values 3, 1, 2 give 1.
                    return Aggregate(args, values => values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Create(Comparer.Default.Compare)).First());
                case "max":
                    return Aggregate(args, values => values.Count == 0 ? null : values.OrderByDescending(v => v, Comparer<object>.Create(Comparer.Default.Compare)).First());
                case "first":
                    return Aggregate(args, values => values.FirstOrDefault());
                case "last":
                    return Aggregate(args, values => values.LastOrDefault());
                default:
                    throw new FormatException("Unknown function " + name);
            }
        }

        // An aggregate evaluates its first argument on every row of its scope and folds the
        // non-null results; the optional second argument names the scope.
        private static ExpressionNode Aggregate(IList<ExpressionNode> args, Func<List<object>, object> fold)
        {
            if (args.Count == 0)
                throw new FormatException("An aggregate needs a value");
            return new ExpressionNode(s =>
            {
                var scopeName = args.Count > 1 ? (string)args[1].Evaluate(s) : null;
                // The value expression is evaluated in each row scope, while the scope name was
                // evaluated in the outer scope; null results are dropped before the fold.
                var values = s.GetRows(scopeName).Select(row => args[0].Evaluate(row)).Where(v => v != null).ToList();
                return fold(values);
            });
        }

        private static object NullIfDb(object value) => value is DBNull ? null : value;

        /// <summary>
        /// Strings and booleans do not count as numbers, even though both are IConvertible.
        /// </summary>
        private static bool IsNumber(object value) => value != null && !(value is string) && !(value is bool) && value is IConvertible;

        private static string ToText(object value) => Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
    }
}
