/*
 * Holds an expression string fixed at construction, shared by identifier and evaluable
 * expressions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class ExpressionBase : IExpression {
        public ExpressionBase(string expression) {
            _expression = expression;
        }

        public string _expression { get; private set; }
    }
}
