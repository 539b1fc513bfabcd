namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>A page of the chart wizard: it edits the wizard's preview chart.</summary>
	internal interface IWizardPage
	{
		WizardForm WizardForm { set; }

		void OnDatasourceChanged();
	}
}
