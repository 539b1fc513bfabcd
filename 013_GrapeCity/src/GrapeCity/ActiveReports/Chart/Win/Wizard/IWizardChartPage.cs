namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>A wizard page that edits the chart's series and their type.</summary>
	internal interface IWizardChartPage : IWizardPage
	{
	}
}
