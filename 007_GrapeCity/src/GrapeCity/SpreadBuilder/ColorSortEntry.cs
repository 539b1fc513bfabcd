namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// A color in hue, lightness and saturation, with the weight it gains when colors are merged
	/// into the 56-color palette.
	/// </summary>
	internal struct ColorSortEntry
	{
		public byte hue;
		public byte var;
		public byte sat;
		public int bias;
	}
}
