using System;
using System.Globalization;
using GrapeCity.ActiveReports.Chart.Core.Draw;
namespace ActiveReports.Chart.Internal
{
	/// <summary>
	///   Рисует маркеры по индексам точек, размер которых зависит от значения.
	/// </summary>
	internal sealed class ColumnSeries : BarSeries
	{
		/// <summary>
		///   Создает экземпляр объекта <see cref="T:ActiveReports.Chart.Internal.ColumnSeries" />.
		/// </summary>
		/// <param name="chart">Объект <see cref="T:SeriesContext" />.</param>
		public ColumnSeries(SeriesContext chart)
			: base(chart)
		{
		}

		/// <summary>
		/// X values are generated from the axis range 0.5 to Maximum + 0.5. Only the Y and size sets
		/// are read from the data, so two are needed.
		/// </summary>
		protected override void GetValueSets(SeriesData a, out SeriesWrapper b, out SeriesWrapper e, out SeriesWrapper f)
		{
			if (a.ValueSets.Count >= 2)
			{
				b = new SeriesWrapper(new ValueRange(0.5, Group.XAxis.Maximum + 0.5));
				e = a.ValueSets[0];
				f = a.ValueSets[1];
				return;
			}
			throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(29292), 3));
		}

		/// <summary>
		/// The window runs from Minimum to Maximum - 1, capped by the point count. For example, Minimum 2 and
		/// Maximum 10 with 20 points give indexes 2 to 9.
		/// </summary>
		protected override void GetIndexRange(SeriesData a, out int b, out int e)
		{
			b = Math.Max((int)Group.XAxis.Minimum, 0);
			e = Math.Min((int)Group.XAxis.Maximum - 1, a.Points.Count - 1);
		}

		public override int GetSeriesIndex(SeriesIndexes a)
		{
			return a switch
			{
				SeriesIndexes.Value => 1, 
				SeriesIndexes.YValue => 1, 
				SeriesIndexes.Count => 2, 
				_ => -1, 
			};
		}
	}
}
