namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// An entry of a font file's table directory.
	/// </summary>
	internal abstract class TableEntryBase
	{
	}
}
