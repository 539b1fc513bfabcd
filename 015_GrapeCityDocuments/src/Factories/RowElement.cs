namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A row element; its type says what it is, so it takes the one key it is made for.
	/// </summary>
	internal sealed class RowElement : Element
	{
		internal RowElement() : base(Keys.ad)
		{
		}
	}
}
