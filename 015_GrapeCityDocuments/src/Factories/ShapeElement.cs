namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A shape element, named by the key it was made for.
	/// </summary>
	internal sealed class ShapeElement : Element
	{
		internal ShapeElement(string name) : base(name)
		{
		}
	}
}
