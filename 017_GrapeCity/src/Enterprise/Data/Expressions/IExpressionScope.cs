using System.Collections.Generic;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// Where an expression finds its values: the fields of the current row, the report's
    /// parameters and globals, and the rows an aggregate runs over.
    /// </summary>
    internal interface IExpressionScope
    {
        object GetField(string name);

        object GetParameter(string name);

        object GetGlobal(string name);

        /// <summary>The row scopes of the named data scope (data set or region), or of the current one when the name is null.</summary>
        IEnumerable<IExpressionScope> GetRows(string scopeName);

        /// <summary>The 1-based number of the current row in its scope.</summary>
        int RowNumber { get; }
    }
}
