using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering;

namespace GrapeCity.Enterprise.Data.Expressions.Evaluation
{
    /// <summary>
    /// Evaluates an expression against an evaluation context.
    /// </summary>
    internal static class EvaluationExtensions
    {
        public static EvaluationResult Evaluate(this ExpressionInfo expression, IEvaluationContext context) =>
            new EvaluationResult(expression.Evaluate(context.AsExpressionScope()));

        /// <summary>The context as the scope the engine's expressions are evaluated in.</summary>
        public static IExpressionScope AsExpressionScope(this IEvaluationContext context) => context as IExpressionScope ?? new ContextScope(context);

        /// <summary>A context seen as an expression scope: fields, parameters and globals by their qualified names.</summary>
        private sealed class ContextScope : IExpressionScope
        {
            private readonly IEvaluationContext _context;

            public ContextScope(IEvaluationContext context)
            {
                _context = context;
            }

            public object GetField(string name) => _context.GetValue("Fields!" + name);

            public object GetParameter(string name) => _context.GetValue("Parameters!" + name);

            public object GetGlobal(string name) => _context.GetValue("Globals!" + name);

            public IEnumerable<IExpressionScope> GetRows(string scopeName) => Enumerable.Empty<IExpressionScope>();

            public int RowNumber => Convert.ToInt32(_context.Invoke("RowNumber", new object[0]) ?? 0);
        }
    }

    /// <summary>
    /// The value an expression gave.
    /// </summary>
    internal struct EvaluationResult
    {
        private readonly object _value;

        public EvaluationResult(object value)
        {
            _value = value;
        }

        public object ToObject() => _value;
    }
}
