/*
 * Builds a page with a footer area and a body holding a box with two children plus a sibling. It
 * checks that GetAllAreas lists the leaf areas, body before footer, and leaves Box out, and that
 * Detach copies an area without its children.
 */
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Viewer.Common.Internal;
using Xunit;

namespace Tests.Part018
{
	public class LayoutAreaExtensionsTests
	{
		[Fact]
		public void AllAreasOfAPageAreTheLeavesOfItsHeaderBodyAndFooterInOrder()
		{
			var inch = new Length("1in");
			var page = new LayoutPage(1, new PageGeometry(new Length("8.5in"), new Length("11in"), PaperOrientation.Portrait, inch, inch, inch, inch), 720, 720);
			new LayoutArea(page, page.Footer, null, "PageNumber", 1440, 14400, 2880, 360);
			var box = new LayoutArea(page, page.BodyArea, null, "Box", 1440, 2160, 4320, 1440);
			new LayoutArea(page, box, null, "A", 1440, 2160, 2880, 720);
			new LayoutArea(page, box, null, "B", 1440, 2880, 2880, 720);
			new LayoutArea(page, page.BodyArea, null, "C", 1440, 3600, 2880, 720);

			Assert.Equal(new[] { "A", "B", "C", "PageNumber" }, page.GetAllAreas().Select(a => a.Name));

			var detached = box.Detach();
			Assert.Null(detached.Children);
			// Positions are in units of 1440 per inch, so 1440, 2160 and 4320 become 1.0, 1.5 and
			// 3.0 inches.
			Assert.Equal(("Box", 1.0, 1.5, 3.0), (detached.Name, detached.GetRectIn().Left, detached.GetRectIn().Top, detached.GetRectIn().Width));
		}
	}
}
