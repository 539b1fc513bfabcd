namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>The groups of the wizard's chart type gallery.</summary>
	internal enum ChartTypeGroup
	{
		All, Bar, Line, Area, PointBubble, Doughnut, Financial
	}
}
