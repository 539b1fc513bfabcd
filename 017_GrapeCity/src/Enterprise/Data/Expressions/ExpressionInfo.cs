using System;
using System.Collections.Concurrent;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// A value of a report template: plain text, or an expression when it starts with "=".
    /// The expression is parsed once, on first use, and evaluated against a scope.
    /// </summary>
    public partial class ExpressionInfo
    {
        private static readonly ConcurrentDictionary<string, ExpressionNode> Parsed = new ConcurrentDictionary<string, ExpressionNode>();

        public static readonly ExpressionInfo EmptyString = new ExpressionInfo(string.Empty);

        public ExpressionInfo(string expression)
        {
            Expression = expression ?? string.Empty;
        }

        /// <summary>The text as the template writes it.</summary>
        public string Expression { get; }

        /// <summary>True when the value is plain text, not an expression.</summary>
        public bool IsConstant => !Expression.StartsWith("=", StringComparison.Ordinal);

        /// <summary>True when the value is an expression (it starts with "=").</summary>
        public bool IsExpression => !IsConstant;

        /// <summary>True when the text is empty.</summary>
        public bool IsEmptyString => Expression.Length == 0;

        public static ExpressionInfo FromString(string expression) => new ExpressionInfo(expression);

        public static implicit operator ExpressionInfo(string expression) => new ExpressionInfo(expression);

        public static implicit operator string(ExpressionInfo expression) => expression?.Expression;

        /// <summary>
        /// The value in the given scope: the text itself when constant, else the expression's result.
        /// </summary>
        internal object Evaluate(IExpressionScope scope)
        {
            if (IsConstant)
                return Expression;
            var node = Parsed.GetOrAdd(Expression, text => new ExpressionParser(text.Substring(1)).Parse());
            return node.Evaluate(scope);
        }

        public override string ToString() => Expression;

        /// <summary>Two values are equal when their texts are.</summary>
        public override bool Equals(object obj) => obj is ExpressionInfo other && other.Expression == Expression;

        public override int GetHashCode() => Expression.GetHashCode();

        public static bool operator ==(ExpressionInfo a, ExpressionInfo b) => ReferenceEquals(a, b) || (a is object && a.Equals(b));

        public static bool operator !=(ExpressionInfo a, ExpressionInfo b) => !(a == b);
    }
}
