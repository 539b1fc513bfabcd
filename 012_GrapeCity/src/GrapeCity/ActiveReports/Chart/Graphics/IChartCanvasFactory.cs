namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// Makes the canvas a chart draws on: on the Graphics with GDI, or with the portable canvas
	/// that resolves its fonts through the given resolver.
	/// </summary>
	public interface IChartCanvasFactory
	{
		Canvas CreateCanvas(System.Drawing.Graphics graphics, bool crossPlatForm, IFontResolver fonts = null);
	}
}
