using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.Enterprise.Data.DataEngine.Def;

namespace GrapeCity.ActiveReports.Rendering.Components.Interfaces
{
    /// <summary>
    /// A data scope as the report items see it: its evaluation context and the values of its content's expressions.
    /// </summary>
    internal interface IDataScopeInternal : IDataScope
    {
        IEvaluationContext EvaluationContext { get; }

        Content DataContent { get; }

        /// <summary>The value of the content's expression at the index in this scope.</summary>
        object GetFieldValue(int index);
    }
}
