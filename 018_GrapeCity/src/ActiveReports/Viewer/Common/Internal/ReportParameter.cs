using GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// A parameter of a section report as the viewer edits it: its key is its name, and its value is the report's.
	/// </summary>
	internal sealed class ReportParameter : IReportParameter
	{
		private readonly Parameter _parameter;

		public ReportParameter(Parameter parameter)
		{
			_parameter = parameter;
		}

		public string Name => _parameter.Key;

		public object Value
		{
			get => _parameter.Value;
			set => _parameter.Value = value;
		}
	}
}
