using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Rendering.Components.Interfaces
{
    /// <summary>
    /// A scope of data (a data region, a group instance, a row) that expressions are evaluated in.
    /// </summary>
    public interface IDataScope
    {
        object Evaluate(ExpressionInfo expression);
    }
}
