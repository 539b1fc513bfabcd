/*
 * Checks how legacy chart aggregate types become expressions. Sum wraps the field expression in
 * Sum(), Range becomes Max minus Min, and an Average with a scope adds the scope name as a second
 * argument. A constant such as 12 is returned unwrapped.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.Enterprise.Data.Expressions;
using Xunit;
using LegacyDef = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition;

namespace Tests.Part003
{
	public class AggregateConverterTests
	{
		[Fact]
		public void LegacyAggregatesWrapTheFieldExpressionAndConstantsStayUnwrapped()
		{
			var amount = ExpressionInfo.FromString("=Fields!Amount.Value");

			Assert.Equal("=Sum(Fields!Amount.Value)", (string)AggregateConverter.Convert(amount, LegacyDef.AggregateType.Sum));
			Assert.Equal("=Max(Fields!Amount.Value) - Min(Fields!Amount.Value)", (string)AggregateConverter.Convert(amount, LegacyDef.AggregateType.Range));
			Assert.Equal("=Avg(Fields!Amount.Value,\"Region\")", (string)AggregateConverter.Convert(amount, LegacyDef.AggregateType.None, LegacyDef.AggregateType.Average, "Region"));
			Assert.Equal("12", (string)AggregateConverter.Convert(ExpressionInfo.FromString("12"), LegacyDef.AggregateType.Sum));
		}
	}
}
