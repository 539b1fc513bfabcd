using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The argument of a plugin given as one value (such as the default value of the expression value converter).
	/// </summary>
	internal class FunctionArgumentParameter : OptionBase, IChartOption
	{
		public FunctionArgumentParameter(JsonElement? option = null, bool? strictMode = null) : base(option, strictMode)
		{
		}

		public AggregateValue value { get; set; }
	}
}
