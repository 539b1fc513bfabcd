/*
 * Builds chart legend items and links each item to the chart points it stands for, through the
 * legend's _dataPointKeysMap. LegendSeriesBuilder walks the cartesian plot views that share the
 * legend's plot definition, visiting groups, then series, then points. It makes one LegendItemKey
 * per distinct series-and-category key. On update it sorts the items, tints their colors per
 * series group and applies the legend adopter. LegendItemsBuilder instead makes one rule item per
 * custom definition and gives each point to the first rule it matches. Updates work on the items
 * and map entries that initialization pushed.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class LegendItemKey : SortableLegendItem
	{
		/// <summary>
		/// May be null, in which case the item's data point key is the values name alone.
		/// </summary>
		private readonly string _key;
		private readonly string valuesName;

		public string _valuesName()
		{
			return valuesName;
		}

		public string Key()
		{
			return _key;
		}

		/// <inheritdoc />
		public override AggregateValue _dataPointKey()
		{
			// Built with the same _generateKey that TraversePoints uses when it registers points,
			// so an item and its points meet under one map key.
			return _generateKey(valuesName, _key);
		}

		public static AggregateValue _generateKey(string a, string b)
		{
			// With a null category the key is just the values name, e.g. "Sales"; otherwise the
			// two parts are joined by a separator, so a null and an empty category give different
			// keys.
			return b == null ? (AggregateValue)a : (AggregateValue)(a + TextResources.DecodeText("", 63483) + b);
		}

		/// <inheritdoc />
		protected override AggregateValue FallbackSortValue()
		{
			// Items are ordered by their values name when no other sort value applies.
			return _valuesName();
		}
	}

	internal class LegendOwner : DataPointLegendContainer<IValueEncodedLegend>
	{
		/// <inheritdoc />
		public LegendOwner(IValueEncodedLegend a)
			: base(a)
		{
		}

		/// <inheritdoc />
		protected override ILegendInitializer CreateInitializer()
		{
			return new LegendSeriesBuilder(this, definition);
		}
	}

	internal class LegendItemsBuilder : LegendBuilderBase<LegendItemRefresher, ICustomLegendDefinition>
	{
		public LegendItemsBuilder(LegendItemRefresher a, ICustomLegendDefinition b)
			: base(a, b)
		{
		}

		private string _combineKey(string title, string ruleType)
		{
			// Two definitions with the same title and rule type produce the same key.
			return title + TextResources.DecodeText("", 60853) + ruleType;
		}

		/// <inheritdoc />
		protected override void InitializeLegend(IPlotView2 a)
		{
			// Works in two passes: first it builds one rule item per custom definition, in
			// definition order, then it files each policy-supplied point under a matching item.
			var valueCustomLegendItems = new List<RuleLegendItem>();
			var customLegendItems = a._getDefinition()._plotAreaOption.plugins;
			var customLegendPlugin = a._getDefinition()._pluginCollection;
			var definitions = _definition._getCustomLegendItems();
			var legendStringFormatting = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, _definition._pluginCollection);
			foreach (var definition in definitions)
			{
				var customLegendItemKey = _combineKey(definition.title, definition.ruleType);
				var customLegendItemRule = LegendItemRuleBuilder._defaultBuildInCustomLegendItemRuleBuilders()._rule(_definition._getPlotDefinition(), definition.ruleType, customLegendItems, customLegendPlugin);
				var valueCustomLegendItem = new RuleLegendItem(_legend, definition.title, customLegendItemRule, customLegendItemKey, legendStringFormatting);
				valueCustomLegendItem._setSymbol(BuildLegendSymbol());
				valueCustomLegendItems.Push(valueCustomLegendItem);
			}
			var dataPointsPolicys = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(_legend, customLegendItems, customLegendPlugin)._getPointViews(a, _legend);
			foreach (var dataPointsPolicy in dataPointsPolicys)
			{
				// The first rule that accepts a point wins, and the break keeps the point from
				// being filed under a second item; a point that no rule accepts is stored nowhere.
				foreach (var valueCustomLegendItem in valueCustomLegendItems)
				{
					if (!valueCustomLegendItem.rule.conformity(dataPointsPolicy))
					{
						continue;
					}

					var dataPointKey = valueCustomLegendItem._dataPointKey();
					var _pointsMap = _legend._dataPointKeysMap._get(dataPointKey);
					// Lists are created on first use, so only items that receive points get a map
					// entry.
					if (_pointsMap == null)
					{
						_pointsMap = new List<IChartPointView>();
						_legend._dataPointKeysMap._set(dataPointKey, _pointsMap);
					}

					_pointsMap.Push(dataPointsPolicy);
					break;
				}
			}

			// Every rule item is added, including items that no point matched.
			_legend.__items.Push(valueCustomLegendItems.toArray());
		}

		/// <inheritdoc />
		protected override void UpdateLegend(IPlotView2 a)
		{
			// Only discrete legends are recolored; the adopter runs for every legend type.
			if (LegendTypeChecker._isType(_legend, LegendType.Discrete))
			{
				_update4DiscreteLegend(a);
			}

			ApplyLegendAdopter(a);
		}

		private void _update4DiscreteLegend(IPlotView2 a)
		{
			SortItems();
			foreach (var item in _legend.__items)
			{
				if (item is RuleLegendItem)
				{
					// A rule item takes the color that the value color provider maps to its key,
					// and falls back to the next iterator color when there is none.
					var color = GetValueColorProvider()._colorWithValue(((RuleLegendItem)item).key);
					if (color == null)
					{
						color = _dataPointColor(a);
					}

					((RuleLegendItem)item)._updateColor(color);
				}
				else
				{
					// Items that are not rule items always take the next color from the iterator.
					item._updateColor(_dataPointColor(a));
				}
			}
		}

		private IColor _dataPointColor(IPlotView2 a)
		{
			return GetColorIterator(a).Next(true);
		}
	}

	internal class LegendPlugin : ILegendInitializerBuilderHost, IInterfaceQuery, IPlugin
	{
		/// <inheritdoc />
		public LegendPlugin()
		{
			Name = TextResources.DecodeText("", 59850);
			priority = 0;
			Type = TextResources.DecodeText("", 62497);
		}

		/// <inheritdoc />
		public ILegendInitializer _buildLegendInitializer(ILegend a)
		{
			// Returns default (null) unless the definition is custom and the legend is a
			// SeriesCollection.
			if (a._getDefinition() is ICustomLegendDefinition)
			{
				if (a is SeriesCollection seriesCollection)
				{
					var definitions = seriesCollection._definitions.asArray<ICustomLegendDefinition>();
					return new LegendItemBuilder(seriesCollection, definitions);
				}
			}

			return default;
		}

		public string Name { get; private set; }

		public string Type { get; private set; }

		public double priority { get; private set; }

		/// <inheritdoc />
		public IInterfaceQuery queryInterface(string a)
		{
			// Answers with itself for either of two interface names, and null for any other name.
			if (a == TextResources.DecodeText("", 63492) || a == TextResources.DecodeText("", 57645))
			{
				return this;
			}

			return null;
		}

		/// <summary>
		/// One shared instance serves every caller.
		/// </summary>
		public static readonly LegendPlugin _defaultPlugin = new LegendPlugin();
	}

	/// <summary>
	/// Adds no items of its own; its update only applies the legend adopter.
	/// </summary>
	internal class LegendLayoutBuilder : DataModelUpdater<LegendColorProvider, ILegendDescriptor>
	{
		public LegendLayoutBuilder(LegendColorProvider a, ILegendDescriptor b)
			: base(a, b)
		{
		}

		/// <inheritdoc />
		protected override void InitializeLegend(IPlotView2 a)
		{
		}

		/// <inheritdoc />
		protected override void UpdateLegend(IPlotView2 a)
		{
			ApplyLegendAdopter(a);
		}
	}

	internal class LegendSeriesBuilder : LegendBuilderBase<LegendOwner, IValueEncodedLegend>
	{
		public LegendSeriesBuilder(LegendOwner a, IValueEncodedLegend b)
			: base(a, b)
		{
		}

		/// <inheritdoc />
		protected override void InitializeLegend(IPlotView2 a)
		{
			// Holds the state shared by the visitor callbacks, which run outside this method.
			var context = new LegendSeriesContext();
			context.definition = _definition;
			context.owner = this;
			context.formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, _definition._pluginCollection);
			context.legendItems = new List<LegendItemKey>();
			foreach (var plotView in _getCartesianPlotViews(a, context.definition))
			{
				// Views or a definition that are null are skipped rather than visited.
				if (plotView == null || context.definition == null)
				{
					continue;
				}

				// The group visitor is created on the first view and reused for the rest.
				plotView._traverseCartesianGroupView<IEventState>(context.cartesianTraverser ?? (context.cartesianTraverser = new IViewVisitor<ICartesianGroupView, IEventState>(context.TraverseGroups)), null);
			}

			_legend.__items.Push(context.legendItems.toArray());
		}

		/// <inheritdoc />
		protected override void UpdateLegend(IPlotView2 a)
		{
			// Sorting comes before coloring because each tint depends on an item's position within
			// its group.
			SortItems();
			_updateColors(a);
			ApplyLegendAdopter(a);
		}

		private List<ICartesianPlotView> _getCartesianPlotViews(IPlotView2 a, ILegendDescriptor b)
		{
			var result = new List<ICartesianPlotView>();
			foreach (var view in a._getPlotViews())
			{
				if (!(view is ICartesianPlotView))
				{
					continue;
				}

				var plotView = (ICartesianPlotView)view;

				// Keeps only views built from this legend's own plot definition.
				if (plotView._getDefinition() != b._getPlotDefinition())
				{
					continue;
				}

				result.Push(plotView);
			}

			return result;
		}

		private string _getFormatString(AggregateValue a, IValueEncodedLegend b)
		{
			// Only the first data field's format is used; with no fields the text is null.
			if (b._dataFieldDefinitions != null && b._dataFieldDefinitions.Count > 0)
			{
				var format = b._dataFieldDefinitions.Get(0)._format;
				return _formatValue(a, format);
			}

			return null;
		}

		private string _formatValue(AggregateValue a, string b)
		{
			var formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, _definition._pluginCollection);
			// When no format is given, numbers and dates get the formatter's default format; other
			// values keep a null format.
			if (formatter != null && b == null)
			{
				if (DataValueConverter.IsNumberValue(a))
				{
					b = formatter.defaultFormat(DataType.Number, false);
				}
				else if (DataValueConverter.IsDateTimeValue(a))
				{
					b = formatter.defaultFormat(DataType.Date, false);
				}
			}

			return formatter.format(b, a, null);
		}

		private void _updateColors(IPlotView2 a)
		{
			// Example: items Sales/A, Sales/B and Sales/C form one group of length 3 and are
			// tinted at 0/3, 1/3 and 2/3 of one palette color.
			var colorsGroups = _colorsGroups();
			foreach (var colorsGroup in colorsGroups)
			{
				if (colorsGroup.Count <= 0)
				{
					continue;
				}

				// One palette color is drawn per group, so successive groups get successive
				// palette colors.
				var paletteColorContainerView = _paletteColorContainerView(a);
				int startIndex = 0;
				int length = colorsGroup.Count;
				for (; startIndex < length; startIndex += 1)
				{
					colorsGroup.Get(startIndex)._updateColor(_colorByTint(paletteColorContainerView, startIndex, length));
				}
			}
		}

		private List<List<LegendItemKey>> _colorsGroups()
		{
			// Groups are keyed by values name, while result keeps them in the order each group
			// first appears.
			var groupDic = new Dictionary<string, List<LegendItemKey>>();

			var result = new List<List<LegendItemKey>>();

			foreach (LegendItemKey item in _legend.__items)
			{
				// An item without a category forms a group of its own and so gets the untinted
				// base color.
				if (item.Key() == null)
				{
					result.Push(new List<LegendItemKey>()
					{
						item
					});
					continue;
				}

				var valueName = item._valuesName();
				if (groupDic.GetOrDefault(valueName) == null)
				{
					groupDic.SetEntry(valueName, new List<LegendItemKey>());
					result.Push(groupDic.GetOrDefault(valueName));
				}

				groupDic.GetOrDefault(valueName).Push(item);
			}

			return result;
		}

		private IColor _paletteColorContainerView(IPlotView2 a)
		{
			return GetColorIterator(a).Next(true);
		}

		private IColor _colorByTint(IColor colorContainer, double index, double count)
		{
			// The fraction index / count runs from 0 up to, but not including, 1.
			var d = ColorUtilities._buildColorByTint(colorContainer, index / count);
			if (d != null)
			{
				return d;
			}

			// If tinting yields nothing, the base color is used unchanged.
			return colorContainer;
		}

		private sealed class LegendSeriesContext
		{
			public IValueEncodedLegend definition;
			public LegendSeriesBuilder owner;
			public IFormatter formatter;
			public List<LegendItemKey> legendItems;
			public IViewVisitor<ICartesianSeriesView, IEventState> seriesTraverser;
			public IViewVisitor<ICartesianGroupView, IEventState> cartesianTraverser;

			internal void TraverseGroups(ICartesianGroupView groupView, IEventState state)
			{
				// Visits each series of the group; the series visitor is created once and reused.
				groupView._traverseCartesianSeriesView<IEventState>(seriesTraverser ?? (seriesTraverser = new IViewVisitor<ICartesianSeriesView, IEventState>(TraversePoints)), null);
			}

			internal void TraversePoints(ICartesianSeriesView seriesView, IEventState state)
			{
				var valueDefinition = seriesView.valueDefinition;
				var pointViews = seriesView._getCartesianPointViews();
				foreach (var pointView in pointViews)
				{
					string formatString = null;
					AggregateValue category = null;
					// Points with an empty model are skipped and never enter the map or create an
					// item.
					if (!pointView._isEmptyModel())
					{
						category = null;
						// Without data fields formatString stays null, so every point of the
						// series falls under a single key named by its value definition.
						if (definition._dataFieldDefinitions != null && definition._dataFieldDefinitions.Count > 0)
						{
							category = pointView._getAggregateValue(definition._dataFieldDefinitions.Get(0)._dataField, Aggregate.Auto);
							// The category is turned into text by joining it to an empty string,
							// and this text becomes the key's category part.
							formatString = (AggregateValue)"" + category;
						}

						var dataPointKey = LegendItemKey._generateKey(valueDefinition, formatString);
						var _pointsMap = owner._legend._dataPointKeysMap._get(dataPointKey);
						// The first point with a new key creates both the map entry and the legend
						// item, so each distinct key yields exactly one item, even when several
						// series share it.
						if (_pointsMap == null)
						{
							_pointsMap = new List<IChartPointView>();
							owner._legend._dataPointKeysMap._set(dataPointKey, _pointsMap);
							string formatString2 = formatString;

							// The display text is formatted with the first data field's format,
							// separate from the raw key text.
							var formatString1 = owner._getFormatString(category, definition);
							var valueConfigPointKeySupport = new LegendItemKey(owner._legend, valueDefinition, formatString2, formatString1, formatter);
							valueConfigPointKeySupport._setSymbol(owner.BuildLegendSymbol());
							legendItems.Push(valueConfigPointKeySupport);
						}

						// Every non-empty point is appended under its key, whether the key is new
						// or not.
						_pointsMap.Push(pointView);
					}
				}
			}
		}
	}
}
