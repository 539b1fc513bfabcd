using System.Drawing;

namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// Draws itself on a GDI+ surface.
	/// </summary>
	public interface IGraphicsRenderer
	{
		void Render(Graphics graphics);
	}
}
