namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Fills with one colour, kept as a straight-alpha ARGB value.
	/// </summary>
	public class SolidBrush : Brush
	{
		public SolidBrush(System.Drawing.Color color)
		{
			Color = (uint)color.ToArgb();
		}

		public uint Color { get; set; }

		public override bool Visible => (Color >> 24) != 0;
	}
}
