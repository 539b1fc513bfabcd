namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// Marker shapes.
	/// </summary>
	internal static class MarkerStyles
	{
		public enum MarkerType
		{
			None,
			Circle,
			Square
		}
	}
}
