using System;
using System.Globalization;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.Rendering
{
    /// <summary>
    /// Typed evaluation of expressions: the result converted to the type asked for.
    /// </summary>
    public static class ExpressionEvaluatorServiceExtensions
    {
        /// <summary>
        /// Evaluates the expression and converts its result: an enum from its name or number, other
        /// types by invariant conversion. A missing result gives the type's default.
        /// </summary>
        public static T Evaluate<T>(this IExpressionEvaluatorService service, ExpressionInfo expression)
        {
            object value = service.Evaluate(expression);
            if (value is T typed)
                return typed;
            if (value == null)
                return default(T);
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
                return (T)(value is string name ? Enum.Parse(target, name, true) : Enum.ToObject(target, value));
            if (target == typeof(string))
                return (T)(object)Convert.ToString(value, CultureInfo.InvariantCulture);
            return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
