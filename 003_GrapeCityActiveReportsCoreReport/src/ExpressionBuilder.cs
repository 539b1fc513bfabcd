/*
 * Parses a string into an IdentifierExpression through a lazily created shared builder.
 */
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class ExpressionBuilder : IIdentifierExpressionBuilder {
        private static ExpressionBuilder _defaultInstance;

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls still
        /// create only one instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ExpressionBuilder _defaultBuilder() {
            if (_defaultInstance == null) {
                _defaultInstance = new ExpressionBuilder();
            }
            return _defaultInstance;
        }

        public IParsedIdentifierExpression build(string expression) {
            if (expression == null) {
                return null;
            }
            // One specific string is accepted as is; any other string must be longer than a
            // configured length and begin with a fixed prefix, or null is returned.
            if (expression != TextResources.DecodeText("", 63100)) {
                if (expression.Length <= ChartDataLoader.GetIntValue(26)) {
                    return null;
                }
                if (StringExtensions.substring(expression, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(57)) != TextResources.DecodeText("", 61958)) {
                    return null;
                }
            }
            return new IdentifierExpression(expression);
        }

        public ExpressionBuilder() {
        }
    }
}
