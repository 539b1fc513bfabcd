using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The parameters of this report that an action sets.
    /// </summary>
    public class ApplyParametersAction
    {
        public List<ApplyParameter> Parameters { get; } = new List<ApplyParameter>();
    }
}
