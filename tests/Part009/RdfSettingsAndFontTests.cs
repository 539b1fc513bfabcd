/*
 * Checks two small conversions of the RDF export. The first is the Pagination flag read from
 * name-value pairs: only a case-insensitive true turns it on, and an absent key leaves it as it
 * was. The second maps a font's weight, slant and decorations onto the document font style.
 */
using System.Collections.Specialized;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Export.Rdf;
using GrapeCity.ActiveReports.Export.Rdf.Internal;
using Xunit;

namespace Tests.Part009
{
	public class RdfSettingsAndFontTests
	{
		[Fact]
		public void OnlyTrueInAnyCaseTurnsPaginationOnAndMissingKeysKeepIt()
		{
			var settings = new Settings(new NameValueCollection { ["Pagination"] = "yes" });
			Assert.False(settings.Pagination);
			settings.DeserializeSettings(new NameValueCollection { ["Other"] = "1" });
			Assert.False(settings.Pagination);
			settings.DeserializeSettings(new NameValueCollection { ["Pagination"] = "TRUE" });
			Assert.True(settings.Pagination);
			// Reading the settings back as a collection writes the flag as True.
			Assert.Equal("True", ((NameValueCollection)settings)["Pagination"]);
		}

		[Fact]
		public void FontWeightFromSemiBoldDecorationsAndItalicMapToTheDocumentFontStyle()
		{
			var font = new FontInfo("Arial", 9, FontStyle.Italic, FontWeight.SemiBold, FontDecoration.Underline | FontDecoration.Strikethrough).ToGcDoc();
			Assert.True(font.Bold && font.Italic && font.Underline && font.Strikeout);
			Assert.Equal(9, font.Size);
			// Weight 500 does not turn bold on, so with no other flags the style is Regular.
			var regular = new FontInfo("Arial", 9, FontStyle.Normal, (FontWeight)500, FontDecoration.None).ToGcDoc();
			Assert.Equal(GrapeCity.ActiveReports.Document.Drawing.FontStyle.Regular, regular.Style);
		}
	}
}
