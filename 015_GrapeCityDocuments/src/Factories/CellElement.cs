namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A cell element; its type says what it is, so it takes the one key it is made for.
	/// </summary>
	internal sealed class CellElement : Element
	{
		internal CellElement() : base(Keys.ae)
		{
		}
	}
}
