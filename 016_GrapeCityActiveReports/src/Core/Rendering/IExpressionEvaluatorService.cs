using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.Rendering
{
    /// <summary>
    /// Evaluates expressions in the scope of the report item that gives this service.
    /// </summary>
    public interface IExpressionEvaluatorService
    {
        object Evaluate(ExpressionInfo expression);
    }
}
