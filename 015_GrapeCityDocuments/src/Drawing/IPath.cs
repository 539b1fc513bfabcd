using System;
using System.Drawing;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// A path built figure by figure, to be filled or stroked by a GcGraphics.
	/// </summary>
	public interface IPath : IDisposable
	{
		void BeginFigure(PointF point);

		void AddLine(PointF point);

		void AddQuadraticBezier(PointF control, PointF end);

		void EndFigure(FigureEnd figureEnd);
	}
}
