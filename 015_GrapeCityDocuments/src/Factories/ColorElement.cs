namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A color element, named by the key it was made for.
	/// </summary>
	internal sealed class ColorElement : Element
	{
		internal ColorElement(string name) : base(name)
		{
		}
	}
}
