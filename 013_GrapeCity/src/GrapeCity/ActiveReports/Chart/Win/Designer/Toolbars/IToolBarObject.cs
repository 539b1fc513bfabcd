namespace GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars
{
	/// <summary>A toolbar that edits the object attached to it.</summary>
	internal interface IToolBarObject
	{
		object DisplayedObject { get; set; }
	}
}
