using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.Utilities
{
    /// <summary>
    /// The services a data source of a section report reads its connection through outside a page report:
    /// an expression evaluator that gives the text of a constant and evaluates an expression with no fields,
    /// parameters or globals.
    /// </summary>
    internal sealed class ServiceContainer : IServiceProvider
    {
        public object GetService(Type serviceType)
            => serviceType == typeof(IExpressionEvaluatorService) ? new ConstantExpressionEvaluator() : null;

        private sealed class ConstantExpressionEvaluator : IExpressionEvaluatorService, IExpressionScope
        {
            public object Evaluate(ExpressionInfo expression)
                => expression == null ? null : expression.IsConstant ? expression.Expression : expression.Evaluate(this);

            public object GetField(string name) => null;

            public object GetParameter(string name) => null;

            public object GetGlobal(string name) => null;

            public IEnumerable<IExpressionScope> GetRows(string scopeName) => new IExpressionScope[0];

            public int RowNumber => 0;
        }
    }
}
