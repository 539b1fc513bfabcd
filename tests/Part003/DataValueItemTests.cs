/*
 * Checks that a data value item gives back the value of a number-typed aggregate, and gives null
 * for a string-typed one.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class DataValueItemTests
	{
		[Fact]
		public void ANumberKeepsItsValueAndATextGivesNone()
		{
			Assert.Equal(5, new DataValueItem(new AggregateValue(5.0, "number"))._value());
			Assert.Null(new DataValueItem(new AggregateValue("yes", "string"))._value());
		}
	}
}
