namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A border element; its type says what it is, so it takes the one key it is made for.
	/// </summary>
	internal sealed class BorderElement : Element
	{
		internal BorderElement() : base(Keys.an)
		{
		}
	}
}
