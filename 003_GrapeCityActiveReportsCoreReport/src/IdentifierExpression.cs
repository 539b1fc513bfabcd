/*
 * Expression produced by ExpressionBuilder whose identifier is exactly the expression text it was
 * built from.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class IdentifierExpression : ExpressionBase, IParsedIdentifierExpression, IExpression {
        public IdentifierExpression(string expression) : base(expression) {
        }

        public string _identifier {
            get {
                return _expression;
            }
        }
    }
}
