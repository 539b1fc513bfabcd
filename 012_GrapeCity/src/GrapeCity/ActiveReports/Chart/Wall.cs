namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A wall of an area: shown or not, and its thickness in pixels.
	/// </summary>
	public sealed class Wall : Item
	{
		private bool visible = true;
		private int width;

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		public int Width
		{
			get { return width; }
			set { width = value; Changed(); }
		}
	}
}
