/*
 * Runs a section report loaded from an XML layout whose detail holds two barcode controls, one
 * bound to a data column and one with a fixed caption drawn top to bottom, and checks the bars and
 * captions on the first page.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;
using Xunit;

namespace Tests.Part016
{
	public class BarcodeTests
	{
		/// <summary>
		/// Sizes and positions are in twips, 1440 to an inch, so the turned barcode starts 3 inches
		/// in and is taller than wide.
		/// </summary>
		private const string Layout = @"<ActiveReportsLayout Version=""3.6"" PrintWidth=""9360"" DocumentName=""Codes"">
  <Sections>
    <Section Type=""Detail"" Name=""Detail1"" Height=""1440"">
      <Control Type=""AR.Barcode"" Name=""Code"" DataField=""Code"" Left=""0"" Top=""0"" Width=""2880"" Height=""1440"" />
      <Control Type=""AR.Barcode"" Name=""Turned"" Caption=""A1"" Direction=""TopToBottom"" Left=""4320"" Top=""0"" Width=""720"" Height=""2880"" />
    </Section>
  </Sections>
</ActiveReportsLayout>";

		[Fact]
		public void BarcodesDrawTheirBarsAndCaptionOnThePage()
		{
			var table = new DataTable("Codes");
			table.Columns.Add("Code", typeof(string));
			table.Rows.Add("ab-1");
			var report = new SectionReport();
			using (var reader = XmlReader.Create(new StringReader(Layout)))
				report.LoadLayout(reader);
			report.DataSource = table;
			report.Run();

			var page = report.Document.Pages[0];
			var bars = page.CanvasItems.OfType<ShapeItem>().Where(i => i.Type == CanvasType.FillRect).Select(i => i.Bounds).ToArray();
			// Bars are split by X at 4 into those of each control; the test expects 30 tall bars
			// for the bound code and 20 wide ones for the turned code, whose direction swaps bar
			// width and height.
			var upright = bars.Where(b => b.X < 4).ToArray();
			var turned = bars.Where(b => b.X >= 4).ToArray();
			Assert.Equal(30, upright.Length);
			Assert.All(upright, b => Assert.True(b.Height > b.Width));
			Assert.Equal(20, turned.Length);
			Assert.All(turned, b => Assert.True(b.Width > b.Height));
			// Both captions are looked for among the drawn text lines: the bound value from the
			// data row and the fixed caption.
			var texts = page.CanvasItems.OfType<DrawText2>().SelectMany(t => t.Lines).ToArray();
			Assert.Contains("ab-1", texts);
			Assert.Contains("A1", texts);
		}
	}
}
