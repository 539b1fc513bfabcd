using System.Numerics;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// Gives the colour of a brush at a point of brush space. ColorAt may be called from several
	/// threads at once; Release releases what the filler holds once the fill is done.
	/// </summary>
	internal abstract class BrushFiller
	{
		internal abstract uint ColorAt(Vector2 point);

		internal virtual void Release()
		{
		}
	}
}
