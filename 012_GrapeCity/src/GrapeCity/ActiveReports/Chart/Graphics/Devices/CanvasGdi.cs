namespace GrapeCity.ActiveReports.Chart.Graphics.Devices
{
	/// <summary>
	/// The canvas that draws with GDI+ on the given graphics.
	/// </summary>
	public sealed class CanvasGdi : Canvas
	{
		public CanvasGdi(System.Drawing.Graphics graphics)
			: base(graphics)
		{
		}
	}
}
