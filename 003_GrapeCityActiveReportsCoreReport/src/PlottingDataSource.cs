/*
 * Declares encoding label sources, which give an identifier and a label, and expressions that hold
 * their text, with builders that turn a string into either an identifier expression or one that
 * evaluates against a view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IEncodingLabelSource : EncodingDefinition, IPlotDefinitionHost
    {
        string _getIdentifier();

        string _getLabel();
    }

    internal interface IExpression
    {
        string _expression { get; }
    }

    internal interface IParsedIdentifierExpression : IExpression
    {
        string _identifier { get; }
    }

    internal interface IIdentifierExpressionBuilder
    {
        IParsedIdentifierExpression build(string expression);
    }

    internal interface IEvaluableExpression : IExpression
    {
        object _evaluate(IView view);
    }

    internal interface IEvaluableExpressionBuilder
    {
        IEvaluableExpression build(string expression);
    }
}
