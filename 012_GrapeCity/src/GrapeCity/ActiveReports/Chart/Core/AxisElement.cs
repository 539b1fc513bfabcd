namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// An axis as the engine draws it; AxisFormat formats its labels.
	/// </summary>
	internal sealed class AxisElement
	{
		public string AxisFormat { get; set; }

		public bool Visible { get; set; } = true;
	}
}
