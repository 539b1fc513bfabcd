namespace GrapeCity.ActiveReports.Chart.Win.Designer
{
	/// <summary>An editor that shows and edits one chart object.</summary>
	internal interface IObjectEditor
	{
		object DisplayedObject { get; set; }
	}
}
