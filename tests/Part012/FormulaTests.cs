using System.Collections;
using System.Linq;
using ActiveReports.Chart.Internal;
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Parser;
using Xunit;

namespace Tests.Part012
{
	public class FormulaTests
	{
		[Fact]
		public void TheFormulaEngineComputesAFormulaOverAnotherSeries()
		{
			var chart = new SharpGraphCore();
			var north = new Series { Name = "North" };
			chart.Series.Add(north);
			foreach (double y in new[] { 3.0, 7, 4, 9 })
				north.Points.Add(new DataPoint(null, new[] { y }));

			var formula = new FormulaItem();
			int argument = formula.AddArgument(new SeriesRefItem(chart.Series["North"]));
			// ^ binds tighter than * and /, so this is (y + 1) × 4 / 4 + 1 = y + 2: 3, 7, 4, 9
			// give 5, 9, 6, 11.
			formula.Formula = "(" + VbFormulaEngine.Placeholder(argument) + " + 1) * 2 ^ 2 / 4 - -1";
			FormulaEngine engine = BindingUtil.CreateFormulaEngine(new ArrayList { formula });

			Assert.Equal(4, formula.Count);
			Assert.Equal(new object[] { 5.0, 9.0, 6.0, 11.0 }, Enumerable.Range(0, 4).Select(i => formula[i]));
			engine.Release();

			var broken = new FormulaItem { Formula = "(1 + 2" };
			// The unbalanced parenthesis is already refused when the engine is created, before any
			// value is read.
			Assert.Throws<ParserException>(() => BindingUtil.CreateFormulaEngine(new ArrayList { broken }));
		}
	}
}
