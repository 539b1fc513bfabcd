using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Formulas applied one after another, the last in the list first (f(g(h(x))) for {f, g, h});
    /// the expression shown is the one set on it.
    /// </summary>
    internal class CompositeModel : ITrendlineFormula
    {
        private readonly List<ITrendlineFormula> formulas;
        private MathExpression mathExpression;

        public CompositeModel(List<ITrendlineFormula> formulas)
        {
            this.formulas = formulas;
        }

        public string GetKind()
        {
            return "composite";
        }

        public double? Evaluate(double? x)
        {
            double? result = x;
            for (int i = formulas.Count - 1; i >= 0 && result.HasValue; i--)
            {
                result = formulas[i].Evaluate(result);
            }
            return result;
        }

        public void setExpression(MathExpression expression)
        {
            mathExpression = expression;
        }

        public MathExpression expression()
        {
            return mathExpression;
        }
    }
}
