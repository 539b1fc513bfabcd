namespace GrapeCity.ActiveReports.Chart.Graphics.Devices
{
	/// <summary>
	/// The portable canvas: it draws on the given graphics and keeps the resolver that finds the
	/// fonts its texts name.
	/// </summary>
	public sealed class CrossPlatformCanvas : Canvas
	{
		public CrossPlatformCanvas(System.Drawing.Graphics graphics, IFontResolver fonts)
			: base(graphics)
		{
			Fonts = fonts;
		}

		public IFontResolver Fonts { get; }
	}
}
