namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A page element; its type says what it is, so it takes the one key it is made for.
	/// </summary>
	internal sealed class PageElement : Element
	{
		internal PageElement() : base(Keys.af)
		{
		}
	}
}
