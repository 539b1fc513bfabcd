/*
 * Contract for custom borders that measures the border sizes and draws the border into a rectangle
 * through an untyped drawer.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Chart
{
	public interface ICustomBorderDrawer
	{
		BorderSizes MeasureBorder();

		void DrawBorder(RectangleF drawSpace, object drawer);
	}
}
