/*
 * Checks how FormatConverter.GetExcelFormatAndValue picks a cell format and value from a number
 * format, locale id 1033, a value and its shown text: an ordinary number keeps both, while a value
 * past 15 significant digits or a null value gets the format StringDecoder gives for 22243 and the
 * shown text as its value.
 */
using GrapeCity.SpreadBuilder;
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;
using Xunit;

namespace Tests.Part007
{
	public class FormatConverterTests
	{
		[Fact]
		public void NumbersKeepTheirFormatAndOthersFallBackToTheShownText()
		{
			FormatConverter.GetExcelFormatAndValue("#,##0.00", 1033, 0, 1234.5, "1,234.50", out var format, out var value);
			Assert.Equal("#,##0.00", format);
			Assert.Equal(1234.5, value);

			// Past 15 significant digits a number would lose digits, so the shown text is written.
			FormatConverter.GetExcelFormatAndValue("0", 1033, 0, 1000000000000000L, "1000000000000000", out format, out value);
			Assert.Equal(StringDecoder.GetString(22243), format);
			Assert.Equal("1000000000000000", value);

			// A null value takes the same fallback as an overlong number.
			FormatConverter.GetExcelFormatAndValue("0", 1033, 0, null, "n/a", out format, out value);
			Assert.Equal(StringDecoder.GetString(22243), format);
			Assert.Equal("n/a", value);
		}
	}
}
