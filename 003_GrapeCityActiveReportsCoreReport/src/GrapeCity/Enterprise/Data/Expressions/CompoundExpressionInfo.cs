using System;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// Two expressions joined by an operator, e.g. x + y. Given no text of its own, its text is the
    /// two operands and the operator in parentheses, "(x + y)".
    /// </summary>
    public sealed class CompoundExpressionInfo : ExpressionInfo
    {
        public CompoundExpressionInfo(string expression, Type resultType, ExpressionInfo infoLeft, ExpressionInfo infoRight, string operatorType)
            : base(string.IsNullOrEmpty(expression)
                ? "(" + infoLeft?.Expression.TrimStart('=') + " " + operatorType + " " + infoRight?.Expression.TrimStart('=') + ")"
                : expression)
        {
            ResultType = resultType;
            InfoLeft = infoLeft;
            InfoRight = infoRight;
            OperatorType = operatorType;
        }

        public Type ResultType { get; }

        public ExpressionInfo InfoLeft { get; }

        public ExpressionInfo InfoRight { get; }

        /// <summary>The operator, as written in the expression ("+", "-", "*", "/", "&amp;" …).</summary>
        public string OperatorType { get; }
    }
}
