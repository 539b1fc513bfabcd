using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GrapeCity.Enterprise.Data.DataEngine.Aggregates;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// What an expression is made of, read from its text: the field it names, the call it is, the call's arguments,
    /// and its value when it needs no data.
    /// </summary>
    public partial class ExpressionInfo
    {
        private static readonly Regex FieldReference = new Regex(@"^=\s*Fields!(\w+)(?:\.Value)?\s*$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex WholeCall = new Regex(@"^=\s*(\w+)\s*\((.*)\)\s*$", RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary>The name of the field when the expression is a plain field reference (=Fields!Name.Value); null otherwise.</summary>
        public string GetFieldName()
        {
            var match = FieldReference.Match(Expression);
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>The aggregate function when the whole expression is one call of it (=Sum(...)); None otherwise.</summary>
        public AggregateFunction GetAggregateFunction()
        {
            var name = CallName(out _);
            return name != null && Enum.TryParse(name, true, out AggregateFunction function) ? function : AggregateFunction.None;
        }

        /// <summary>The arguments, each an expression, when the whole expression is one function call; none otherwise.</summary>
        public IEnumerable<ExpressionInfo> Children()
        {
            var children = new List<ExpressionInfo>();
            if (CallName(out var arguments) != null)
            {
                foreach (var argument in arguments)
                    children.Add(new ExpressionInfo("=" + argument));
            }
            return children;
        }

        /// <summary>
        /// The value without data: the text when constant, else the result with no fields, parameters or globals.
        /// When that fails, the error is thrown if <paramref name="throwOnError"/> is set, else the text is the value.
        /// </summary>
        public object EvalConst(bool throwOnError)
        {
            if (IsConstant)
                return Expression;
            try
            {
                return Evaluate(NoData.Instance);
            }
            catch (Exception) when (!throwOnError)
            {
                return Expression;
            }
        }

        /// <summary>The name of the function the whole expression calls, with its arguments' texts; null when it is no single call.</summary>
        private string CallName(out List<string> arguments)
        {
            arguments = null;
            var match = WholeCall.Match(Expression);
            if (!match.Success)
                return null;
            arguments = SplitArguments(match.Groups[2].Value);
            return arguments == null ? null : match.Groups[1].Value;
        }

        /// <summary>The arguments of a call, split at the commas outside quotes and parentheses; null when the parentheses do not balance.</summary>
        private static List<string> SplitArguments(string text)
        {
            var arguments = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '"')
                    quoted = !quoted;
                else if (quoted)
                    continue;
                else if (c == '(')
                    depth++;
                else if (c == ')' && --depth < 0)
                    return null;
                else if (c == ',' && depth == 0)
                {
                    arguments.Add(text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            if (depth != 0 || quoted)
                return null;
            var last = text.Substring(start).Trim();
            if (last.Length > 0 || arguments.Count > 0)
                arguments.Add(last);
            return arguments;
        }

        /// <summary>A scope with no fields, parameters, globals or rows.</summary>
        private sealed class NoData : IExpressionScope
        {
            public static readonly NoData Instance = new NoData();

            public object GetField(string name) => null;

            public object GetParameter(string name) => null;

            public object GetGlobal(string name) => null;

            public IEnumerable<IExpressionScope> GetRows(string scopeName) => new IExpressionScope[0];

            public int RowNumber => 0;
        }
    }
}
