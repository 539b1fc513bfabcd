using System.Numerics;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// Gives the colour of a brush at a point of brush space. fz may be called from several
	/// threads at once; ga releases what the filler holds once the fill is done.
	/// </summary>
	internal abstract class BrushFiller
	{
		internal abstract uint fz(Vector2 point);

		internal virtual void ga()
		{
		}
	}
}
