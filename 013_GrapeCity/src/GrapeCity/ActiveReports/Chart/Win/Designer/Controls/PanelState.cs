namespace GrapeCity.ActiveReports.Chart.Win.Designer.Controls
{
	/// <summary>Whether a YaPanel shows its content or only its title bar.</summary>
	internal enum PanelState
	{
		Expanded,
		Collapsed
	}
}
