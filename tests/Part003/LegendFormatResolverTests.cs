/*
 * Checks that a number field definition made with no format of its own resolves to a null format.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class LegendFormatResolverTests
	{
		[Fact]
		public void ANumberFieldWithNoFormatOfItsOwnGetsNoDateFormat()
		{
			var amount = new NumberDataFieldDefinition(new NumberDataField("Amount", "Rows"), null, null);
			Assert.Null(LegendFormatResolver.Instance.ResolveFormat(amount));
		}
	}
}
