namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// A cell fill as written to the xlsx style sheet.
	/// </summary>
	internal abstract class FillStyle
	{
	}
}
