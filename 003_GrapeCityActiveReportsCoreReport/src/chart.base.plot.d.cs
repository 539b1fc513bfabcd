/*
 * Builds the data model for a cartesian chart plot, where groups hold series and series hold
 * points. _points flattens that tree, and the three total helpers sum absolute point values from
 * it. Each helper caches its sums on first request, keyed by the point's group index. Axis
 * builders create a scale from the first matching axis option, and for ordinal scales they query
 * the data source to add its distinct field values to the dimension. CreatePoint picks a point
 * class from the group's y encoding and returns null when it cannot build one.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Rdl;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class CartesianPlotBase : ChartSeriesBase, ICartesianPlotDataModel, IPlotData, IDataItemsHost, IInterfaceQuery
	{
		protected List<ICartesianGroupDataModel> Groups;
		protected List<ICartesianSeriesDataModel> SeriesList;
		protected List<ICartesianPointDataModel> PointBuffer;
		/// <summary>
		/// Cached absolute-value totals, keyed by the group's index in Groups, stored as a double
		/// key.
		/// </summary>
		private readonly Dictionary<double, double?> _totalValues;
		/// <summary>
		/// The outer key is the group index; the inner key is the index of the series whose detail
		/// value matches, or 0.
		/// </summary>
		private readonly Dictionary<double, Dictionary<double, double?>> _totalValuesByDetail;
		/// <summary>
		/// The outer key is the group index; the inner key is the position of the x value in the
		/// group's x dimension values.
		/// </summary>
		private readonly Dictionary<double, Dictionary<double, double?>> _totalValuesByCategory;

		public CartesianPlotBase(IDataSource a, ICartesianPlotDefinition b)
			: base(a, b)
		{
			Groups = new List<ICartesianGroupDataModel>();
			_totalValues = new Dictionary<double, double?>();
			_totalValuesByDetail = new Dictionary<double, Dictionary<double, double?>>();
			_totalValuesByCategory = new Dictionary<double, Dictionary<double, double?>>();
			PointBuffer = new List<ICartesianPointDataModel>();
			SeriesList = new List<ICartesianSeriesDataModel>();
		}

		public ICartesianPlotDefinition _cartesianPlotDefinition()
		{
			return _definition() as ICartesianPlotDefinition;
		}

		/// <summary>
		/// Walks groups, then their series, then each series' points in list order, and skips null
		/// entries.
		/// </summary>
		public override List<IDataPoint> _points()
		{
			var c = new List<IDataPoint>();
			foreach (var d in _groups())
			{
				foreach (var e in d._seriesList())
				{
					foreach (var p in e.points())
					{
						if (p != null)
						{
							c.Push(p);
						}
					}
				}
			}
			return c;
		}

		public List<ICartesianGroupDataModel> _groups()
		{
			return Groups;
		}

		public List<ICartesianSeriesDataModel> _seriesList()
		{
			return SeriesList;
		}

		protected ICartesianGroupDataModel CreateGroup(IDimension a, IDimension b, EncodingDefinition c, IValueEncoding d, ISlice e)
		{
			return new SeriesModel(this, a, b, c, d, e);
		}

		protected ICartesianSeriesDataModel CreateSeries(ICartesianGroupDataModel a, IPointKeyProvider b, ISlice c)
		{
			return new SeriesPoint2(this, a, b, c);
		}

		/// <summary>
		/// Sums absolute values of every point in the same group as a, so values 3, -2 and 5 give
		/// 10. The sum is computed once and reused, so points added afterwards are not counted.
		/// </summary>
		public double _totalValue(ICartesianPointDataModel a)
		{
			var b = _groups().indexOf(a._group());
			// A stored 0 still has HasValue, so an empty group is not rescanned.
			if (!_totalValues.GetOrDefault(b).HasValue)
			{
				_totalValues.SetEntry(b, 0d);
				foreach (var c in _points())
				{
					if (c is ICartesianPointDataModel d)
					{
						if (d._group() == a._group())
						{
							_totalValues.SetEntry(b, _totalValues.GetOrDefault(b).Value + MathHelper.abs(d._value()));
						}
					}
				}
			}
			return _totalValues.GetOrDefault(b).Value;
		}

		/// <summary>
		/// Returns the sum of absolute values of the points that share a's detail value, cached per
		/// group and per series slot.
		/// </summary>
		public double _totalValueByDetailsValue(ICartesianPointDataModel a)
		{
			var b = _groups().indexOf(a._group());
			if (_totalValuesByDetail.GetOrDefault(b) == null)
			{
				_totalValuesByDetail.SetEntry(b, new Dictionary<double, double?>());
			}
			var c = _totalValuesByDetail.GetOrDefault(b);
			var d = a._detailValue();
			var e = 0d;
			if (d != null)
			{
				// Finds the first series whose detail value equals a's under the shared comparer;
				// its index becomes the cache slot.
				for (var f = 0; f < _seriesList().Count; f++)
				{
					var g = _seriesList().Get(f);
					if (g._detailValue() != null)
					{
						if (DetailValueEqualityComparer._detailValueEqualityComparer._equalsWith(d, g._detailValue()))
						{
							e = f;
							break;
						}
					}
				}
			}
			// The slot stays 0 when a has no detail value or when no series matches.
			if (!c.GetOrDefault(e).HasValue)
			{
				c.SetEntry(e, 0d);
				foreach (var p in _points())
				{
					if (p is ICartesianPointDataModel l)
					{
						var m = l._detailValue();
						// Points match when both detail values are equal under the comparer or
						// both are null; the group is not compared here.
						if ((m != null && d != null && DetailValueEqualityComparer._detailValueEqualityComparer._equalsWith(m, d)) || (m == null && d == null))
						{
							c.SetEntry(e, c.GetOrDefault(e).Value + MathHelper.abs(l._value()));
						}
					}
				}
			}
			return c.GetOrDefault(e).Value;
		}

		/// <summary>
		/// Sums absolute values of points in a's group with the same x value, caching by the index
		/// of that x value in the group's x dimension.
		/// </summary>
		public double _totalValueByCategoryValue(ICartesianPointDataModel a)
		{
			var b = _groups().indexOf(a._group());
			if (_totalValuesByCategory.GetOrDefault(b) == null)
			{
				_totalValuesByCategory.SetEntry(b, new Dictionary<double, double?>());
			}
			var c = _totalValuesByCategory.GetOrDefault(b);
			var d = a._xValue();
			var e = a._group()._x()._dimensionValues().indexOf(d);
			if (!c.GetOrDefault(e).HasValue)
			{
				c.SetEntry(e, 0d);
				foreach (var p in _points())
				{
					if (p is ICartesianPointDataModel f)
					{
						// The x values are compared with ==, not by the dimension index used as
						// the cache key.
						if (a._group() == f._group() && f._xValue() == d)
						{
							c.SetEntry(e, c.GetOrDefault(e).Value + MathHelper.abs(f._value()));
						}
					}
				}
			}
			return c.GetOrDefault(e).Value;
		}

		protected virtual IDimension BuildPrimaryAxis(EncodingDefinition a, IDataSource b)
		{
			var d = new ScaleModelBuilder();
			// Only the first X-type axis option is used; with none, the builder gets null.
			var c = _definition()._axisOptions.filter(e => e.type == GrapeCity.DataVisualization.Options.AxisType.X);
			var f = d.build(a, c.Count > 0 ? c.Get(0) : null);
			PopulateAxisData(a, f, b, c.Count > 0 ? c.Get(0) : null);
			return f;
		}

		protected virtual IDimension BuildSecondaryAxis(EncodingDefinition a, IDataSource b)
		{
			var d = new ScaleModelBuilder();
			var c = _definition()._axisOptions.filter(e => e.type == GrapeCity.DataVisualization.Options.AxisType.Y);
			var f = d.build(a, c.Count > 0 ? c.Get(0) : null);
			PopulateAxisData(a, f, b, c.Count > 0 ? c.Get(0) : null);
			return f;
		}

		/// <summary>
		/// Does nothing without a data source, and only ordinal scales get values from the data.
		/// </summary>
		protected void PopulateAxisData(EncodingDefinition a, IDimension b, IDataSource c, IAxis2 d)
		{
			if (c == null)
			{
				return;
			}
			// An explicit scale type on the axis option wins; otherwise the encoding's default
			// scale type is used.
			var e = (d == null || d.scale == null || !d.scale.type.HasValue) ? ScaleModelBuilder._getDefaultScaleType(a) : d.scale.type.Value;
			if (e == GrapeCity.DataVisualization.Options.ValueScaleType.Ordinal)
			{
				var f = new List<GroupingSpec>();
				var g = new List<AggregateDefinition>();
				// Each encoding interface that a implements adds one grouping on its field, and
				// excludeNulls adds the value filter to it.
				if (a is IAggregatedValueEncoding h)
				{
					var l = h._excludeNulls ? FilterDefinition._valueFilter : null;
					f.Push(new GroupingSpec(new DataFieldDefinition(h._getDataFieldDefinition(), h._sortDefinition, l), null));
				}
				if (a is IXDataFieldEncoding i)
				{
					var n = i._excludeNulls ? FilterDefinition._valueFilter : null;
					f.Push(new GroupingSpec(new DataFieldDefinition(i._getDataFieldDefinition(), i._sortDefinition, n), null));
				}
				if (a is IXFieldEncoding j)
				{
					var o = j._excludeNulls ? FilterDefinition._valueFilter : null;
					f.Push(new GroupingSpec(new DataFieldDefinition(j._getXDataFieldDefinition(), j._sortDefinition, o), null));
				}
				g.Push(CollectTextFields().toArray<AggregateDefinition>());
				// Runs one query that aggregates the text fields, grouped by the fields collected
				// above.
				var q = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(c, null, _definition()._pluginCollection).aggregate(g).groupBy(f).query();
				var k = new IValueStore<AggregateValue, IDimensionValue>();
				foreach (var p in q.groups)
				{
					var r = new DataValueItem(p.Key, new List<AggregateValue>() { p.Key }, p.Item);
					// A value is added only when its joined key is not already in k; it is then
					// given the dimension's value count after the add.
					if (!k._has(JoinKey(r.Keys, r.rawValue)))
					{
						b._addValue(r);
						r._updatevalue(b._dimensionValues().Count);
					}
				}
			}
		}

		/// <summary>
		/// Collects only leaf categories in depth-first order, each wrapped as a DataValueItem with
		/// its keys and aggregates.
		/// </summary>
		protected List<IDimensionValue> FlattenTree(List<ICategoryModel> a)
		{
			var b = new List<IDimensionValue>();
			TreeTraversal._traverseDFS(a, (c, d) =>
			{
				if (c._getChildren().Count == 0)
				{
					var e = new DataValueItem(c.Key, c._getKeys(), c._aggregateValues);
					b.Push(e);
				}
			}, 0);
			return b;
		}

		/// <summary>
		/// ScriptDate keys are converted first, then all keys are joined with no separator and the
		/// raw value's text is appended; keys "A" and "B" with raw 3 give "AB3".
		/// </summary>
		protected AggregateValue JoinKey(List<AggregateValue> a, AggregateValue b)
		{
			var c = new List<AggregateValue>();
			foreach (var d in a)
			{
				if (d == null)
				{
					c.Push(d);
				}
				else if (d.Value is ScriptDate)
				{
					c.Push(DataValueConverter.FromObject(d.valueOf()));
				}
				else
				{
					c.Push(d);
				}
			}
			return (AggregateValue)(c.Join("") + (b != null ? b.toString() : ""));
		}

		/// <summary>
		/// Empty series are flagged as filtered. A series whose detail encoding excludes nulls and
		/// that reports only nulls is flagged together with all its points.
		/// </summary>
		protected void FilterEmptySeries(List<ICartesianSeriesDataModel> a)
		{
			foreach (ICartesianSeriesDataModel b in a)
			{
				if (b._points().Count == 0)
				{
					b._filtered = true;
				}
				else
				{
					var c = b._detailValue();
					if (c != null)
					{
						if (c._definition()._excludeNulls)
						{
							if (b._isNulls())
							{
								b._filtered = true;
								foreach (var d in b.points())
								{
									d._filtered = true;
								}
							}
						}
					}
				}
			}
		}

		protected bool HasCategoryValues(IDimensionValue a, List<IDimensionValue> b)
		{
			// True only when a category value exists and the list is non-empty.
			if (a != null && b.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null when category values are missing or the y encoding is none of the three
		/// handled kinds.
		/// </summary>
		protected virtual ICartesianPointDataModel CreatePoint(ICartesianGroupDataModel a, ISlice b, IDimensionValue c, List<IDimensionValue> d, IPointKeyProvider e, IValueStore<string, AggregateValue> f = null)
		{
			if (!HasCategoryValues(c, d))
			{
				return null;
			}
			var g = a._yValueDefinition();
			if (g != null)
			{
				// The range check comes first, so an encoding that is also aggregated still gets a
				// RangeSeriesPoint.
				if ((g as IRangeValueEncoding) != null)
				{
					return new RangeSeriesPoint(this, a, b, c, d, e, f);
				}
				else if ((g as IAggregatedValueEncoding) != null)
				{
					return new SingleSeriesPoint(this, a, b, c, d, e, f);
				}
				else if ((g as IXDataFieldEncoding) != null)
				{
					return new SingleSeriesPoint(this, a, b, c, d, e, f);
				}
			}
			return null;
		}
	}
}
