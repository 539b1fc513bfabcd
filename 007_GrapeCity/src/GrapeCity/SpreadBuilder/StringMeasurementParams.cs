namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The font a string is measured in, for Workbook.MeasureString.
	/// </summary>
	public class StringMeasurementParams
	{
		public string FontName { get; set; }
		public float FontSize { get; set; }
		public bool Bold { get; set; }
		public bool Italic { get; set; }
	}
}
