/*
 * Passes expression lookups to a wrapped IExpressionScope. GetValue splits a qualified name at its
 * first '!' and chooses fields, parameters or globals by the prefix, ignoring case. Invoke answers
 * RowNumber and CountRows. The class also implements IExpressionScope by passing each member
 * straight through, so EvaluationExtensions.AsExpressionScope uses it as it is instead of wrapping
 * it. Fork returns the same instance, so one context serves every rendering pass.
 */
namespace GrapeCity.Enterprise.Data.DataEngine.ExpressionEvaluation
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using GrapeCity.ActiveReports.Core.Rendering;
    // Inside the namespace: GrapeCity.Enterprise.Data also has a namespace named ExpressionInfo.
    using GrapeCity.Enterprise.Data.Expressions;

    /// <summary>
    /// The evaluation context of a data scope: "Fields!Name", "Parameters!Name" and "Globals!Name"
    /// read from the scope; RowNumber and CountRows([scope]) answered by it.
    /// </summary>
    internal sealed class ScopeEvaluationContext : IEvaluationContext, IExpressionScope
    {
        private readonly IExpressionScope _scope;

        public ScopeEvaluationContext(IExpressionScope scope)
        {
            _scope = scope;
        }

        public object GetValue(string name)
        {
            // "Fields!Amount" gives bang 6, collection "Fields" and item "Amount". A name with no
            // '!' gives bang -1 and an empty collection, so it reaches the default case and
            // throws.
            var bang = name.IndexOf('!');
            var collection = bang < 0 ? string.Empty : name.Substring(0, bang);
            var item = name.Substring(bang + 1);
            switch (collection.ToLowerInvariant())
            {
                case "fields":
                    return _scope.GetField(item);
                case "parameters":
                    return _scope.GetParameter(item);
                case "globals":
                    return _scope.GetGlobal(item);
                default:
                    throw new FormatException("Unknown name " + name);
            }
        }

        public object Invoke(string name, object[] args)
        {
            switch (name.ToLowerInvariant())
            {
                case "rownumber":
                    return _scope.RowNumber;
                case "countrows":
                    // The first argument is the scope name only when it is a string. A missing or
                    // non-string argument passes null. The count enumerates every row GetRows
                    // yields.
                    return _scope.GetRows(args.Length > 0 ? args[0] as string : null).Count();
                default:
                    throw new FormatException("Unknown function " + name);
            }
        }

        /// <summary>
        /// Read from the current thread at each access, not fixed when the context is built.
        /// </summary>
        public CultureInfo Culture => CultureInfo.CurrentCulture;

        public IEvaluationContext Fork(RenderingContext renderingContext) => this;

        object IExpressionScope.GetField(string name) => _scope.GetField(name);

        object IExpressionScope.GetParameter(string name) => _scope.GetParameter(name);

        object IExpressionScope.GetGlobal(string name) => _scope.GetGlobal(name);

        IEnumerable<IExpressionScope> IExpressionScope.GetRows(string scopeName) => _scope.GetRows(scopeName);

        int IExpressionScope.RowNumber => _scope.RowNumber;
    }
}
