using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.Rendering.ReportParameters
{
    /// <summary>
    /// The values of a report's parameters by name (a multi-value parameter's values as an array).
    /// </summary>
    internal sealed class ParameterCollection : Dictionary<string, object>
    {
        public ParameterCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
