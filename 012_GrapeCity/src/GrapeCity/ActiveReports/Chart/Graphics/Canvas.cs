namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// The surface a chart draws on: a System.Drawing graphics.
	/// </summary>
	public sealed class Canvas
	{
		public Canvas(System.Drawing.Graphics graphics)
		{
			Graphics = graphics;
		}

		public System.Drawing.Graphics Graphics { get; }
	}
}
