/*
 * Checks that a field group built from named values counts another map as a duplicate when every
 * key holds an equal value, including date values built separately, and does not when a key is
 * missing.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class FieldAggregatorTests
	{
		[Fact]
		public void AGroupMatchesEqualValuesAndNotAMissingOne()
		{
			var group = new FieldAggregator(new Dictionary<string, AggregateValue> { ["Region"] = "North", ["Day"] = new ScriptDate(new DateTime(2024, 1, 2)) });
			Assert.True(group._isDuplicate(new Dictionary<string, AggregateValue> { ["Region"] = "North", ["Day"] = new ScriptDate(new DateTime(2024, 1, 2)) }));
			Assert.False(group._isDuplicate(new Dictionary<string, AggregateValue> { ["Region"] = "North" }));
		}
	}
}
