/*
 * Loads a one-shape section layout from XML and runs the report. It then reads the page's single
 * resourced canvas item as a bitmap and checks that the pattern fill shows both colours and
 * repeats.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;
using Xunit;

namespace Tests.Part016
{
	public class ShapeTests
	{
		[Fact]
		public void ShapeWithHatchFillIsDrawnAsItsPattern()
		{
			const string layout = @"<ActiveReportsLayout Version=""3.6"" PrintWidth=""9360""><Sections>
<Section Type=""Detail"" Name=""Detail1"" Height=""1440"">
<Control Type=""AR.Shape"" Name=""Box"" Left=""0"" Top=""0"" Width=""1440"" Height=""1440"" LineWeight=""0""
 BackgroundStyle=""Pattern"" BackgroundPattern=""LargeCheckerBoard"" BackColor=""255"" BackColor2=""65535"" />
</Section></Sections></ActiveReportsLayout>";
			var report = new SectionReport();
			using (var reader = XmlReader.Create(new StringReader(layout)))
				report.LoadLayout(reader);
			report.Run();

			var item = report.Document.Pages[0].CanvasItems.OfType<ResourcedCanvasItem>().Single();
			using (var bitmap = new Bitmap(new MemoryStream(item.Image.Data)))
			{
				// Inside the line, the pattern repeats every 8 pixels and alternates red and yellow squares.
				var row = Enumerable.Range(10, 32).Select(x => bitmap.GetPixel(x, 20).ToArgb()).ToArray();
				Assert.Contains(Color.Red.ToArgb(), row);
				Assert.Contains(Color.Yellow.ToArgb(), row);
				Assert.All(Enumerable.Range(0, 24), i => Assert.Equal(row[i], row[i + 8]));
			}
		}
	}
}
