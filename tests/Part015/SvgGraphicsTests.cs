/*
 * Checks SVG output and input: shapes drawn on a GcSvgGraphics are saved as text and parsed back
 * with LINQ to XML to inspect the elements and attributes written. Other cases load SVG documents
 * from strings, measure them, nest one into a new drawing and paint one onto a bitmap to check its
 * scaling and blending.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Svg;
using Xunit;
using SolidBrush = GrapeCity.Documents.Drawing.SolidBrush;
using LinearGradientBrush = GrapeCity.Documents.Drawing.LinearGradientBrush;

namespace Tests.Part015
{
	public class SvgGraphicsTests
	{
		/// <summary>
		/// Saved elements carry the standard SVG namespace, so every element lookup must include
		/// it; a bare name would find nothing.
		/// </summary>
		private static readonly XNamespace Svg = "http://www.w3.org/2000/svg";

		[Fact]
		public void ShapesBecomePathsFilledByColourOrDefinition()
		{
			var graphics = new GcSvgGraphics(100, 50);
			graphics.FillRectangle(new RectangleF(0, 0, 10, 20), new SolidBrush(Color.FromArgb(128, 255, 0, 0)));
			graphics.FillEllipse(new RectangleF(20, 0, 30, 30), new LinearGradientBrush(Color.Black, Color.White));
			var builder = new StringBuilder();
			graphics.ToSvgDocument().Save(builder);
			var root = XDocument.Parse(builder.ToString()).Root;
			Assert.Equal("0 0 100 50", (string)root.Attribute("viewBox"));
			var paths = root.Elements(Svg + "path").ToList();
			// A rectangle becomes a path through its four corners, closed by Z.
			Assert.Equal("M0 0 L10 0 L10 20 L0 20 Z", (string)paths[0].Attribute("d"));
			Assert.Equal("#ff0000", (string)paths[0].Attribute("fill"));
			// Alpha 128 of 255 is about 0.502, written to three decimals as fill-opacity, while
			// fill keeps only the RGB part.
			Assert.Equal("0.502", (string)paths[0].Attribute("fill-opacity"));
			var gradient = root.Element(Svg + "defs").Element(Svg + "linearGradient");
			// The gradient is written once under defs and the path refers to it by id, so the id
			// is read back rather than assumed.
			Assert.Equal($"url(#{(string)gradient.Attribute("id")})", (string)paths[1].Attribute("fill"));
			Assert.Equal(new[] { "#000000", "#ffffff" }, gradient.Elements(Svg + "stop").Select(s => (string)s.Attribute("stop-color")));
		}

		[Fact]
		public void ASvgIsMeasuredByItsUnitsOrViewBoxAndPlacedWhereDrawn()
		{
			GcSvgDocument Load(string xml) => GcSvgDocument.FromStream(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
			// At 96 DPI, 2 inches are 192 pixels and 54 points are 54 x 96 / 72 = 72 pixels.
			Assert.Equal(new SizeF(192, 72), Load("<svg xmlns='http://www.w3.org/2000/svg' width='2in' height='54pt'/>").Measure(PointF.Empty, 96).Size);
			var byViewBox = Load("<svg xmlns='http://www.w3.org/2000/svg' width='100%' viewBox='0 0 40 30'/>");
			// With a percentage width the measured size falls back to the viewBox's 40 by 30.
			Assert.Equal(new SizeF(40, 30), byViewBox.Measure(PointF.Empty, 96).Size);
			var graphics = new GcSvgGraphics(100, 100);
			graphics.DrawSvg(byViewBox, new RectangleF(10, 20, 80, 60));
			var builder = new StringBuilder();
			graphics.ToSvgDocument().Save(builder);
			var nested = XDocument.Parse(builder.ToString()).Root.Element(Svg + "svg");
			// DrawSvg nests the document as an svg element placed at the target rectangle, keeping
			// its own viewBox to scale the content.
			Assert.Equal(new[] { "10", "20", "80", "60", "0 0 40 30" }, new[] { "x", "y", "width", "height", "viewBox" }.Select(a => (string)nested.Attribute(a)));
		}
	
		[Fact]
		public void ASvgIsPaintedOntoABitmapFittedToTheRectangle()
		{
			const string xml = "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 20 10'><rect width='10' height='10' fill='#f00'/>"
				+ "<g transform='translate(10,0)'><path d='M0 0 h10 v10 h-10 z' fill='blue' fill-opacity='0.5'/></g></svg>";
			var document = GcSvgDocument.FromStream(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
			var bitmap = new GrapeCity.Documents.Imaging.GcBitmap(40, 20, true);
			using (var g = bitmap.CreateGraphics(Color.White))
				g.DrawSvg(document, new RectangleF(0, 0, 40, 20));
			// The 20x10 viewBox is scaled by 2 into 40x20, so the red square covers x 0 to 20 and
			// (19,19) is its last pixel.
			Assert.Equal(0xFFFF0000u, bitmap[19, 19]);
			// The translated square starts at x 20; half-opaque blue over white gives red and
			// green of about 0x80, while blue stays 0xFF.
			Assert.Equal(0xFF8080FFu, bitmap[21, 10]);
		}
	}
}
