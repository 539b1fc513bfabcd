/*
 * Round-trips a section document through a memory stream and checks that page size, orientation,
 * margins, text, font, colour, lines and bookmarks survive. It also checks that Load rejects bytes
 * that are not a document. A third test shows RestoreClip emitting a pop for each clip intersected
 * since SaveClip.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using Xunit;
using Font = GrapeCity.ActiveReports.Document.Drawing.Font;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace Tests.Part009
{
	public class SectionDocumentTests
	{
		/// <summary>
		/// The stream is rewound after Save so that Load starts at the first written byte.
		/// </summary>
		private static SectionDocument SaveAndLoad(SectionDocument document)
		{
			var stream = new MemoryStream();
			document.Save(stream);
			stream.Position = 0;
			var loaded = new SectionDocument();
			loaded.Load(stream);
			return loaded;
		}

		[Fact]
		public void SavedAndLoadedDocumentKeepsPagesTextDrawingsAndBookmarks()
		{
			var document = new SectionDocument();
			for (var i = 0; i < 2; i++)
			{
				var page = new Page { Width = 11, Height = 8.5f, Orientation = PageOrientation.Landscape };
				page.Margins.Left = 0.5f;
				page.Font = new Font("Arial", 12, GrapeCity.ActiveReports.Document.Drawing.FontStyle.Bold);
				page.ForeColor = Color.Blue;
				// The two strings form one text item and come back joined by a newline.
				page.DrawText(new[] { "page " + (i + 1), "second line" }, 1, 1, 3, 0.5f);
				page.DrawLine(1, 2, 4, 2);
				// The backslash makes the label a path. Both pages' bookmarks share one Report
				// node, each with a Page child pointing at its own page.
				page.AddBookmark("Report\\Page " + (i + 1), 1);
				document.Pages.Add(page);
			}

			var loaded = SaveAndLoad(document);

			Assert.Equal(2, loaded.Pages.Count);
			var second = loaded.Pages[1];
			Assert.Equal(new SizeF(11, 8.5f), second.Size);
			Assert.Equal(PageOrientation.Landscape, second.Orientation);
			Assert.Equal(0.5f, second.Margins.Left);
			var text = second.CanvasItems.OfType<DrawText2>().Single();
			Assert.Equal("page 2\nsecond line", text.Text);
			Assert.Equal(new RectangleF(1, 1, 3, 0.5f), text.Bounds);
			// The text's font is reached through the index a SelectFont item holds into the page's
			// font list.
			var font = second.Fonts[second.CanvasItems.OfType<SelectFont>().Single().FontIndex];
			Assert.True(font.Bold && font.Name == "Arial" && font.Size == 12);
			// Colours are compared as ARGB values because Color equality also compares whether a
			// colour is named.
			Assert.Equal(Color.Blue.ToArgb(), second.CanvasItems.OfType<ForeColor>().Single().Color.ToArgb());
			Assert.Equal(CanvasType.DrawLine, second.CanvasItems.OfType<ShapeItem>().Single().Type);

			var report = Assert.Single(loaded.Bookmarks);
			Assert.Equal("Report", report.Label);
			Assert.Equal(new[] { "Page 1", "Page 2" }, report.Children.Select(b => b.Label));
			Assert.Equal(new[] { 1, 2 }, report.Children.Select(b => b.PageNumber));
		}

		[Fact]
		public void LoadRejectsAStreamThatIsNoDocument()
		{
			Assert.Throws<InvalidDataException>(() => new SectionDocument().Load(new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18 })));
		}

		[Fact]
		public void RestoreClipPopsTheClipsIntersectedSinceSave()
		{
			var page = new Page();
			page.SaveClip();
			page.IntersectClip(0, 0, 1, 1);
			page.IntersectClip(0, 0, 2, 2);
			page.RestoreClip();
			// SaveClip adds no item of its own; the single RestoreClip adds one PopClip for each
			// of the two intersections.
			Assert.Equal(new[] { CanvasType.IntersectClip, CanvasType.IntersectClip, CanvasType.PopClip, CanvasType.PopClip }, page.CanvasItems.Select(i => i.Type).ToArray());
		}
	}
}
