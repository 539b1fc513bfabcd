using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports
{
	public static partial class PrintExtension
	{
		/// <summary>
		/// Draws a page of a section document on a surface as it is printed, for the viewer's page views.
		/// </summary>
		internal static void PaintPage(Page page, Graphics graphics) => Paint(page, graphics, 0);
	}
}
