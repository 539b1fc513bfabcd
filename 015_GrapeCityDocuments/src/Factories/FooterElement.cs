namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A footer element; its type says what it is, so it takes the one key it is made for.
	/// </summary>
	internal sealed class FooterElement : Element
	{
		internal FooterElement() : base(Keys.ak)
		{
		}
	}
}
