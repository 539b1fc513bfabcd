/*
 * Draws four-value financial series as candles. Attach stores the series, its value sets and a new
 * CurveRenderer. Each GetCandlePoint call between Attach and Detach converts the four values to Y
 * pixels, has the renderer draw the candle and returns an anchor point. Detach clears the shared
 * state.
 */
using System;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core.Draw;
using GrapeCity.ActiveReports.Chart.Core.Objects;
using GrapeCity.ActiveReports.Chart.Graphics;
namespace ActiveReports.Chart.Internal
{
	/// <summary>
	///   Рисует финансовые серии с четырьмя значениями.
	/// </summary>
	internal sealed class CandlestickSeries : FinancialSeriesBase
	{
		/// <summary>
		/// These three fields hold meaningful values only between Attach and Detach.
		/// </summary>
		private SeriesWrapperCollection values;

		private CurveRenderer renderer;

		private SeriesData currentSeries;

		/// <summary>
		///   Создает экземпляр объекта <see cref="T:ActiveReports.Chart.Internal.CandlestickSeries" />.
		/// </summary>
		/// <param name="chart">The <see cref="T:SeriesContext" />.</param>
		public CandlestickSeries(SeriesContext chart)
			: base(chart)
		{
		}

		protected override void Attach(ChartLayout context, SeriesData seriesData)
		{
			values = seriesData.ValueSets;
			renderer = new CurveRenderer();
			currentSeries = seriesData;
		}

		protected override void Detach(ChartLayout context, SeriesData seriesData)
		{
			values = null;
			renderer = null;
			currentSeries = null;
		}

		protected override void GetCandlePoint(ChartLayout context, float groupPosition, int outerIndex, out PointF outValue)
		{
			// All four values must be present; otherwise no candle is drawn and PointF.Empty is
			// returned.
			if (!values[0].IsPointEmpty(outerIndex) && !values[1].IsPointEmpty(outerIndex) && !values[2].IsPointEmpty(outerIndex) && !values[3].IsPointEmpty(outerIndex))
			{
				Axis2 axis = Group.YAxis;
				double value0 = axis.ToPixels(values[0][outerIndex]);
				double value1 = axis.ToPixels(values[1][outerIndex]);
				double value2 = axis.ToPixels(values[2][outerIndex]);
				double value3 = axis.ToPixels(values[3][outerIndex]);
				renderer.SetValues(groupPosition, value0, value1, value2, value3);
				// The style lookup adds firstIndex to outerIndex, while the value sets are read at
				// outerIndex directly.
				renderer.Style = currentSeries.PointStyles[firstIndex + outerIndex].Style as PointMarker;
				renderer.Draw(context);
				// The anchor sits at the group position and the pixel Y of the first value.
				outValue = new PointF(groupPosition, (float)value0);
			}
			else
			{
				outValue = PointF.Empty;
			}
		}

		/// <summary>
		///   Определяет, какой элемент <see cref="T:SeriesData" /> содержит требуемое значение.
		/// </summary>
		/// <param name="index">Один из перечисленных в классе индексов.</param>
		/// <returns>Индекс.</returns>
		public override int GetSeriesIndex(SeriesIndexes index)
		{
			// Only Count is overridden, to four value sets; every other index comes from the base.
			if (index != SeriesIndexes.Count)
			{
				return base.GetSeriesIndex(index);
			}
			return 4;
		}

		public override LegendItem[] GetLegendItems(SeriesData a)
		{
			// A single legend item is built, using the series' own legend marker.
			LegendItem[] array = new LegendItem[1]
			{
				new StandardLegendItem(a, GetLegendMarker(a))
			};
			return array;
		}
	}
}
