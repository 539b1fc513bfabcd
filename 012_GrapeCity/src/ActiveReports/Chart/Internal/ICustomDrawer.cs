/*
 * Declares internal drawing contracts: a target that supplies a canvas and draws a bordered
 * rectangle, before/after draw events, and a holder for the target. It also declares the public
 * pre/post custom draw events.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	internal delegate void DrawEventHandler(object sender, BorderInfo border);

	internal interface IDrawTarget
	{
		DrawCanvas GetCanvas();

		void Draw(RectangleF bounds, BorderInfo border);
	}

	internal interface IDrawEventSource
	{
		event DrawEventHandler BeforeDraw;

		event DrawEventHandler AfterDraw;
	}

	internal interface IDrawSurfaceHolder
	{
		IDrawTarget Surface { get; set; }
	}
}

namespace GrapeCity.ActiveReports.Chart
{
	public interface ICustomDrawer
	{
		event CustomDrawEventHandler PreDraw;

		event CustomDrawEventHandler PostDraw;
	}
}
