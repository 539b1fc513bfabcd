using System;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// An expression made of an operator and its two operands. Made with no text, its text is the operation in
    /// parentheses, "(left op right)", each operand without its leading "=".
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

        /// <summary>The type of the operation's result.</summary>
        public Type ResultType { get; }

        public ExpressionInfo InfoLeft { get; }

        public ExpressionInfo InfoRight { get; }

        /// <summary>The operator, as the expression writes it (such as "+" or "&amp;").</summary>
        public string OperatorType { get; }
    }
}
