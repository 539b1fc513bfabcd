/*
 * Checks the trendline models on data at x = 1 to 5: polynomial fits with and without a fixed
 * intercept, an exponential fit, cases where no fit can be made, and moving averages and sums over
 * a window of 2. Fitted functions are checked by evaluating them at x = 6, outside the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class TrendlineTests
	{
		private static readonly List<double?> X = new List<double?> { 1, 2, 3, 4, 5 };

		/// <summary>
		/// Builds the y values by applying f to each x in X, in order.
		/// </summary>
		private static List<double?> Y(Func<double, double> f) => X.Select(x => (double?)f(x.Value)).ToList();

		[Fact]
		public void PolynomialForecastFitsOnRescaledDataAndAnswersInOriginalUnits()
		{
			// Order 2 on x² + x + 1 fits exactly, so at 6 it gives 36 + 6 + 1 = 43 and an R-square
			// of 1.
			var rescaled = new PolynomialForecastModel(2);
			rescaled._fit(X, Y(x => x * x + x + 1));
			Assert.Equal(43, rescaled._getFunction().Evaluate(6).Value, 6);
			Assert.Equal(1, rescaled._getRSquare().Evaluate(null).Value, 9);

			// With the second argument 1, the fit of 2x² − x + 1 is checked at 6: 72 − 6 + 1 = 67.
			var fixedIntercept = new PolynomialForecastModel(2, 1);
			fixedIntercept._fit(X, Y(x => 2 * x * x - x + 1));
			Assert.Equal(67, fixedIntercept._getFunction().Evaluate(6).Value, 6);
		}

		[Fact]
		public void ExponentialFitRecoversItsCurve()
		{
			// The data follow 2·e^(0.5x), so the fitted function at 6 should give 2·e³.
			var fit = new LinearFitModel();
			fit._fit(X, Y(x => 2 * Math.Exp(0.5 * x)));
			Assert.Equal(2 * Math.Exp(3), fit._getFunction().Evaluate(6).Value, 6);
		}

		[Fact]
		public void FitsThatCannotBeMadeGiveNoTrendline()
		{
			// A 0 among the y values makes this fit give no function.
			var withZero = new LinearFitModel();
			withZero._fit(X, new List<double?> { 1, 2, 0, 4, 5 });
			Assert.Null(withZero._getFunction());

			// With every x equal to 2, neither a function nor an R-square is made.
			var oneX = new PolynomialForecastModel(2, 1);
			oneX._fit(new List<double?> { 2, 2, 2 }, new List<double?> { 1, 2, 3 });
			Assert.Null(oneX._getFunction());
			Assert.Null(oneX._getRSquare());
		}

		[Fact]
		public void MovingAveragesOverAPeriod()
		{
			var xs = new List<double> { 1, 2, 3, 4 };
			// A window of 2 starts at the second x: (1 + 2) / 2 = 1.5 at x 2, then 2.5 and 3.5.
			var simple = new WeightedAverageModel(2).Calculate(xs, new List<double> { 1, 2, 3, 4 });
			Assert.Equal(new List<double> { 2, 3, 4 }, simple.Xs);
			Assert.Equal(new List<double> { 1.5, 2.5, 3.5 }, simple.Ys);

			// Weights 1, 2 over the window, divided by their total: (3 + 2·6) / 3 = 5, then 8, 11.
			var weighted = new ExponentialAverageModel(2).Calculate(xs, new List<double> { 3, 6, 9, 12 });
			Assert.Equal(new List<double> { 5, 8, 11 }, weighted.Ys);

			// Each sum covers the window ending at that x: 1 + 2 = 3, 2 + 3 = 5, 3 + 4 = 7.
			var sum = new MovingSumIndicator(2).Calculate(xs, new List<double> { 1, 2, 3, 4 });
			Assert.Equal(new List<double> { 2, 3, 4 }, sum.Xs);
			Assert.Equal(new List<double> { 3, 5, 7 }, sum.Ys);

			// The cumulative average: the mean of every point up to each x, from the first full window on.
			var cumulative = new SimpleMovingAverage(2).Calculate(xs, new List<double> { 1, 2, 3, 4 });
			// At x 2, 3 and 4 the means are 3 / 2 = 1.5, 6 / 3 = 2 and 10 / 4 = 2.5.
			Assert.Equal(new List<double> { 1.5, 2, 2.5 }, cumulative.Ys);
		}
	}
}
