/*
 * Holds one series of a parallel plot. The plot, the slice, the value encoding and an optional
 * detail key are captured at construction, and points are appended later through the list that
 * _getParallelPoints returns. The series style is resolved once in the constructor by matching the
 * encoding's identifier and the detail key against the plot's configured series styles, and a
 * clone of the match is kept. The gradient color scale starts null and is set later through its
 * setter. Two thin subclasses fix the encoding type to an aggregated encoding or a field encoding.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class ParallelSeries<T0> : PlotSliceView, IParallelSeriesDataModel, IPointsView, IDataItemsHost, IInterfaceQuery, IKeyed<AggregateValue> where T0 : IValueEncoding
	{
		private readonly IParallelPlotDataModel parallelPlot;

		private List<IParallelPointDataModel> parallelPoints;

		private readonly IPointKeyProvider detailValue;

		private IColorScale gradientColorScale;

		private readonly SeriesStyle seriesStyle;

		protected readonly T0 valueDefinition;

		public ParallelSeries(IParallelPlotDataModel a, ISlice b, T0 c, IPointKeyProvider d) : base(a, b)
		{
			this.detailValue = d;
			this.parallelPlot = a;
			this.gradientColorScale = null;
			this.parallelPoints = new List<IParallelPointDataModel>();
			this.valueDefinition = c;
			// valueDefinition must be assigned before this call, because FindSeriesStyle reads it
			// to compare identifiers; moving this line up would compare against the default value
			// of T0.
			this.seriesStyle = this.FindSeriesStyle(a._definition()._plotConfigOption.seriesStyles, d);
		}

		/// <summary>
		/// Returns a clone of the first style whose valueField equals the encoding identifier and
		/// whose key matches the detail key. With a null key provider, or no match, the result is
		/// null, so a series without a detail value never gets a style.
		/// </summary>
		protected SeriesStyle FindSeriesStyle(List<global::SeriesStyle> a, IPointKeyProvider b)
		{
			foreach (global::SeriesStyle style in a)
			{
				if (b != null)
				{
					T0 definition = this.valueDefinition;
					if (definition._getIdentifier() == style.valueField && ChartOptionConverter._isDataEqualsConfigData(b._key(), style.key))
					{
						return (SeriesStyle)SeriesStyleOptionCloner._seriesStyleOptionCloneMarker._cloneOf(style);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Null when the series was created without a detail key provider.
		/// </summary>
		public AggregateValue Key
		{
			get
			{
				if (this.detailValue != null)
				{
					return this.detailValue._key();
				}
				return null;
			}
		}

		public GrapeCity.DataVisualization.Options.ElementType ElementKind
		{
			get
			{
				return (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(26);
			}
		}

		public IParallelPlotDataModel _getParallelPlot()
		{
			return this.parallelPlot;
		}

		public List<IParallelPointDataModel> _getParallelPoints()
		{
			return this.parallelPoints;
		}

		/// <summary>
		/// Scans the points in order and stops at the first one that holds a numeric value. The
		/// result in both branches comes from the loader's values, not from a literal.
		/// </summary>
		public bool _isNulls()
		{
			foreach (IParallelPointDataModel point in this._getParallelPoints())
			{
				double? value = point._getValue()._value();
				if (value.HasValue)
				{
					return ChartDataLoader.GetIntValue(0) != 0;
				}
			}
			return ChartDataLoader.GetIntValue(1) != 0;
		}

		public IValueEncoding _getValueDefinition()
		{
			return (IValueEncoding)this.valueDefinition;
		}

		public IPointKeyProvider _getDetailValue()
		{
			return this.detailValue;
		}

		public IColorScale _getGradientColorScale()
		{
			return this.gradientColorScale;
		}

		public void _setGradientColorScale(IColorScale a)
		{
			this.gradientColorScale = a;
		}

		public SeriesStyle _getSeriesStyle()
		{
			return this.seriesStyle;
		}

		/// <summary>
		/// Builds a new list on each call, so adding to the result does not change the series' own
		/// points.
		/// </summary>
		public override List<IDataPoint> _points()
		{
			List<IDataPoint> list = new List<IDataPoint>();
			foreach (IParallelPointDataModel point in this._getParallelPoints())
			{
				list.Add(point);
			}
			return list;
		}

		public override IInterfaceQuery queryInterface(string a)
		{
			if (a == TextResources.DecodeText("", 59673))
			{
				return this;
			}
			return base.queryInterface(a);
		}
	}

	internal class CategoryParallelSeries : ParallelSeries<IAggregatedValueEncoding>
	{
		public CategoryParallelSeries(IParallelPlotDataModel a, ISlice b, IAggregatedValueEncoding c, IPointKeyProvider d) : base(a, b, c, d)
		{
		}
	}

	internal class DetailParallelSeries : ParallelSeries<IFieldEncodingDefinition>
	{
		public DetailParallelSeries(IParallelPlotDataModel a, ISlice b, IFieldEncodingDefinition c, IPointKeyProvider d) : base(a, b, c, d)
		{
		}
	}
}
