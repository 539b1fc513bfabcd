namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A header element; its type says what it is, so it takes the one key it is made for.
	/// </summary>
	internal sealed class HeaderElement : Element
	{
		internal HeaderElement() : base(Keys.al)
		{
		}
	}
}
