using GrapeCity.ActiveReports.Core.Rendering.ReportParameters;

namespace GrapeCity.ActiveReports.Expressions.Remote.GlobalDataTypes
{
    /// <summary>
    /// The report's parameters as expressions see them ("Parameters"): their values by name.
    /// </summary>
    internal sealed class Parameters
    {
        public Parameters()
            : this(new ParameterCollection())
        {
        }

        public Parameters(ParameterCollection values)
        {
            Values = values;
        }

        public ParameterCollection Values { get; }
    }
}
