using System.Linq;
using System.Text.RegularExpressions;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// A function call found in an expression: its name, its qualifier (null when unqualified) and
    /// its arguments, each an expression of its own.
    /// </summary>
    public sealed class FunctionExpressionInfo : ExpressionInfo
    {
        private static readonly Regex Call = new Regex(@"(?:(\w+)\.)?\b(\w+)\s*\(\s*((?:""[^""]*""|[^()""])*)\)", RegexOptions.Compiled);

        public FunctionExpressionInfo(string qualifier, string methodName, ExpressionInfo[] arguments)
            : base("=" + (qualifier == null ? string.Empty : qualifier + ".") + methodName + "(" + string.Join(", ", arguments.Select(a => a.Expression.TrimStart('='))) + ")")
        {
            Qualifier = qualifier;
            MethodName = methodName;
            Arguments = arguments;
        }

        public string Qualifier { get; }

        public string MethodName { get; }

        public ExpressionInfo[] Arguments { get; }

        /// <summary>The calls (without nested calls in their arguments) that an expression makes.</summary>
        public static FunctionExpressionInfo[] FindCalls(ExpressionInfo expression)
        {
            if (expression == null || expression.IsConstant)
                return new FunctionExpressionInfo[0];
            return Call.Matches(expression.Expression).Cast<Match>()
                .Select(m => new FunctionExpressionInfo(m.Groups[1].Success ? m.Groups[1].Value : null, m.Groups[2].Value,
                    m.Groups[3].Value.Trim().Length == 0 ? new ExpressionInfo[0]
                        : Regex.Split(m.Groups[3].Value, @",(?=(?:[^""]*""[^""]*"")*[^""]*$)").Select(a => new ExpressionInfo("=" + a.Trim())).ToArray()))
                .ToArray();
        }
    }
}
