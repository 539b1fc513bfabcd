namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
	/// <summary>A style template was chosen; templateObject holds its values.</summary>
	internal delegate void StyleChangedHandler(object sender, object templateObject);
}
