namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// How a drawn colour mixes with the colour already in the bitmap; Normal paints over it.
	/// </summary>
	public enum BlendMode
	{
		Normal,
		Multiply,
		Screen,
		Overlay,
		Darken,
		Lighten,
		ColorDodge,
		ColorBurn,
		HardLight,
		SoftLight,
		Difference,
		Exclusion,
		Hue,
		Saturation,
		Color,
		Luminosity
	}
}
