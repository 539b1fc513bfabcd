namespace GrapeCity.ActiveReports.ImageRenderers.PageControl
{
	/// <summary>
	/// The watermark that a GDI export service draws on the pages.
	/// </summary>
	public sealed class WatermarkSettings
	{
		public float Angle { get; set; }
	}
}
