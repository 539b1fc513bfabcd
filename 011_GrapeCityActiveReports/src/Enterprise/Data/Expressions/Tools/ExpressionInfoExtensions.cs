namespace GrapeCity.Enterprise.Data.Expressions.Tools
{
    /// <summary>
    /// Questions asked of an expression without evaluating it.
    /// </summary>
    internal static class ExpressionInfoExtensions
    {
        /// <summary>The text of a string literal (plain text, or "=" and a quoted string); null for anything else.</summary>
        public static string EvalConstString(this ExpressionInfo expression)
        {
            if (expression == null)
                return null;
            if (expression.IsConstant)
                return expression.Expression;
            var text = expression.Expression.Substring(1).Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' && text.IndexOf('"', 1) == text.Length - 1)
                return text.Substring(1, text.Length - 2);
            return null;
        }
    }
}
