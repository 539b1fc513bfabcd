using System;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// Checks of a template value: whether it is missing or empty, and whether it names the inherited value.
    /// </summary>
    public static class ExpressionInfoExtensions
    {
        /// <summary>True when there is no value or its text is empty.</summary>
        public static bool IsNullOrEmpty(this ExpressionInfo expression) => string.IsNullOrEmpty(expression?.Expression);

        /// <summary>True when the value is the word "Inherit" or "Inherited" (any case): the owner's value applies.</summary>
        public static bool IsInheritedValue(this ExpressionInfo expression)
        {
            var text = expression?.Expression;
            return string.Equals(text, "inherit", StringComparison.OrdinalIgnoreCase)
                || string.Equals(text, "inherited", StringComparison.OrdinalIgnoreCase);
        }
    }
}
