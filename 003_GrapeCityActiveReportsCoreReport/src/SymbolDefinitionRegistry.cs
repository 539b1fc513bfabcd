/*
 * Supplies legend symbol definitions by index, by type name or by data value. When chart items are
 * given, items with type code 1 become value-bound symbols and the others become indexed ones.
 * Each item's shape resolves either by parsing its content into a path or image symbol, or by
 * looking up a given definition by name. Without items, the given definitions are used as they
 * are.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SymbolDefinitionRegistry : ISymbolDefinitionProvider
	{
		private readonly IImageProvider _imageProvider;

		private List<ISymbolDefinition> _symbolDefinitions;

		private List<ISymbolWithData> _symbolWithDataDefinitions;

		public SymbolDefinitionRegistry(List<ChartDataItem> items, List<ISymbolDefinition> definitions, IImageProvider imageProvider)
		{
			// Both lists start empty, so the value-bound list is never null, even when items is
			// null.
			symbolDefinitions = new List<ISymbolDefinition>();
			symbolWithDataDefinitions = new List<ISymbolWithData>();
			_imageProvider = imageProvider;
			if (items == null)
			{
				symbolDefinitions = definitions;
			}
			else
			{
				symbolDefinitions = BuildSymbolDefinitions(items, definitions);
				symbolWithDataDefinitions = BuildSymbolWithDataDefinitions(items, definitions);
			}
		}

		public List<ISymbolDefinition> symbolDefinitions
		{
			get
			{
				return _symbolDefinitions;
			}
			private set
			{
				_symbolDefinitions = value;
			}
		}

		public List<ISymbolWithData> symbolWithDataDefinitions
		{
			get
			{
				return _symbolWithDataDefinitions;
			}
			private set
			{
				_symbolWithDataDefinitions = value;
			}
		}

		public ISymbolDefinition getSymbolDefinitionWithIndex(double index)
		{
			// The index wraps by modulo the count: with 3 definitions, index 5 gives entry 2. With
			// no definitions the result is null.
			if (symbolDefinitions.Count > 0)
			{
				return ArrayExtensions.Get<ISymbolDefinition>(symbolDefinitions, index % symbolDefinitions.Count);
			}
			return null;
		}

		public ISymbolDefinition getSymbolDefinitionWithName(string name)
		{
			// Indexed definitions are searched before value-bound ones, so the first match in that
			// order wins.
			List<ISymbolDefinition> list = ArrayExtensions.concat<ISymbolDefinition>(symbolDefinitions, ArrayExtensions.asArray<ISymbolDefinition>(symbolWithDataDefinitions));
			return FindByType(list, name);
		}

		public ISymbolDefinition getSymbolDefinitionWithValue(AggregateValue value)
		{
			// The first value-bound entry whose configured data matches the value wins; if none
			// matches the result is null.
			foreach (ISymbolWithData item in symbolWithDataDefinitions)
			{
				if (ChartOptionConverter._isDataEqualsConfigData(value, item.value))
				{
					return item.symbolDefinition;
				}
			}
			return null;
		}

		private ISymbolDefinition FindByType(List<ISymbolDefinition> definitions, string type)
		{
			foreach (ISymbolDefinition item in definitions)
			{
				if (item.SymbolType == type)
				{
					return item;
				}
			}
			return null;
		}

		private List<ISymbolDefinition> BuildSymbolDefinitions(List<ChartDataItem> items, List<ISymbolDefinition> definitions)
		{
			ISymbolDefinition definition = null;
			List<ISymbolDefinition> list = new List<ISymbolDefinition>();
			foreach (ChartDataItem item in items)
			{
				// Items with type code 1 go only to the value-bound list, so each item lands in at
				// most one of the two lists.
				if ((int)item.type == 1)
				{
					continue;
				}
				// Items whose shape can't be resolved are skipped, so indexes count only the
				// resolved symbols.
				definition = ResolveSymbolDefinition(item, definitions);
				if (definition != null)
				{
					ArrayExtensions.Push<ISymbolDefinition>(list, new ISymbolDefinition[] { definition });
				}
			}
			return list;
		}

		private List<ISymbolWithData> BuildSymbolWithDataDefinitions(List<ChartDataItem> items, List<ISymbolDefinition> definitions)
		{
			List<ISymbolWithData> list = new List<ISymbolWithData>();
			foreach (ChartDataItem item in items)
			{
				if ((int)item.type == 1)
				{
					ISymbolDefinition definition = ResolveSymbolDefinition(item, definitions);
					if (definition != null)
					{
						ArrayExtensions.Push<ISymbolWithData>(list, new ISymbolWithData[] { new SymbolWrapper(item.data, definition) });
					}
				}
			}
			return list;
		}

		private ISymbolDefinition ResolveSymbolDefinition(ChartDataItem item, List<ISymbolDefinition> definitions)
		{
			ITextLabel shape = item.shape;
			if (shape == null)
			{
				return null;
			}
			ISymbolDefinition definition = null;
			// Non-empty content takes precedence. The name is looked up among the given
			// definitions only when content is empty or parsing it gives null, such as an image
			// that isn't found.
			if (shape.content != null && shape.content != "")
			{
				definition = ParseSymbolDefinition(shape.name, shape.content);
			}
			if (definition == null && shape.name != null && shape.name != "")
			{
				definition = FindByType(definitions, shape.name);
			}
			return definition;
		}

		private ISymbolDefinition ParseSymbolDefinition(string name, string content)
		{
			PatternMatcher matcher = new PatternMatcher(TextResources.DecodeText("", 60379), "");
			PatternMatch match = matcher.exec(content);
			if (match != null)
			{
				// Group 1 of the match selects the symbol kind, and a group chosen by a loaded
				// index carries its value.
				string kind = ArrayExtensions.Get<string>((List<string>)match, 1);
				string value = ArrayExtensions.Get<string>((List<string>)match, ChartDataLoader.GetIntValue(3));
				if (kind == TextResources.DecodeText("", 59802))
				{
					IPath path = ChartPathBuilder._defaultPathBuilder._buildPathFromExpression(value);
					if (path == null)
					{
						// An expression that builds no path raises an error carrying that
						// expression.
						throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(17), new object[] { value });
					}
					return new PathSymbol2(name, path);
				}
				if (kind == TextResources.DecodeText("", 57696))
				{
					// An image whose info isn't found returns null, so the caller can fall back to
					// the name lookup.
					IImageInfo imageInfo = _imageProvider.getImageInfo(value);
					if (imageInfo != null)
					{
						return new ImageSymbolDefinition(name, imageInfo);
					}
					return null;
				}
				return null;
			}
			// Content that fails the pattern throws instead of falling back, unlike an
			// unrecognised kind, which returns null.
			throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(17), new object[] { content });
		}
	}
}
