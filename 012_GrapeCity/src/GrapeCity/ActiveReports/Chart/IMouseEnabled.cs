/*
 * Declares the graph mouse event delegate and a contract for items that expose mouse events and a
 * context menu object. It also reports whether an item needs mouse handling at all.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public delegate void GraphMouseEventHandler(object sender, GraphMouseEventArgs e);

	public interface IMouseEnabled
	{
		event GraphMouseEventHandler MouseMove;

		event GraphMouseEventHandler MouseDown;

		event GraphMouseEventHandler MouseEnter;

		event GraphMouseEventHandler MouseHover;

		event GraphMouseEventHandler MouseLeave;

		event GraphMouseEventHandler MouseUp;

		event GraphMouseEventHandler MouseWheel;

		object ContextMenu { get; set; }

		bool NeedMouseHandling();
	}
}
