namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A table element; its type says what it is, so it takes the one key it is made for.
	/// </summary>
	internal sealed class TableElement : Element
	{
		internal TableElement() : base(Keys.am)
		{
		}
	}
}
