/*
 * Checks that converting a JSON object to padding sets only the sides the object names, and that
 * an object naming no sides converts to null rather than to a padding.
 */
using System.Text.Json;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class PaddingConverterTests
	{
		[Fact]
		public void APaddingObjectSetsTheSidesItNamesAndAnEmptyOneGivesNone()
		{
			var converter = new PaddingConverter(false);
			Margin padding = converter._fromJson(JsonDocument.Parse("{\"left\": 7, \"top\": 3}").RootElement, new ExpressionOptions(false));
			Assert.Equal(7d, padding.left);
			Assert.Equal(3d, padding.top);
			Assert.Null(converter._fromJson(JsonDocument.Parse("{}").RootElement, new ExpressionOptions(false)));
		}
	}
}
