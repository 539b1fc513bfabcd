/*
 * Checks reduce and reduceRight without a seed: the maximum of -3, -1 and -2 is -1, and the
 * product of 2, 3 and 4 is 24.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class ArrayExtensionsTests
	{
		[Fact]
		public void ReduceWithoutAStartValueStartsFromTheFirstNumber()
		{
			Assert.Equal(-1, new List<double> { -3, -1, -2 }.reduce(Math.Max));
			Assert.Equal(24, new List<double> { 2, 3, 4 }.reduceRight((a, b) => a * b));
		}
	}
}
