/*
 * Adds a computed column to chart data sources. For each matching source, the plugin parses one
 * expression, evaluates it against every item through ObjectValueResolver, and writes the result
 * back onto the item under the output name. The first item's new value decides the field
 * definition: ResolveFieldDefinition derives it from that value's runtime type, and it is then
 * added to the source's schema. ObjectValueResolver lets an expression read either the whole item
 * or a property path on it. The plugin answers interface queries for itself and is shared as one
 * static instance.
 */
using System;
using System.Collections.Generic;

using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CalculatedFieldPlugin : ITransformer, IInterfaceQuery, IPlugin
	{
		private string _name;
		private string _type;
		private double _priority;
		public CalculatedFieldPlugin()
		{
			Name = TextResources.DecodeText("盈㽔鸜峟籐⻒埔熖皘ਚ溜", 60747);
			Type = TextResources.DecodeText("", 61192);
			priority = ChartDataLoader.GetDoubleValue(0);
		}
		public string Name
		{
			get
			{
				return _name;
			}
			private set
			{
				_name = value;
			}
		}
		public string Type
		{
			get
			{
				return _type;
			}
			private set
			{
				_type = value;
			}
		}
		public double priority
		{
			get
			{
				return _priority;
			}
			private set
			{
				_priority = value;
			}
		}
		/// <summary>
		/// Does nothing unless the definition b also implements ICalculateTransform. A non-null
		/// b.names limits which sources are processed, by schema name.
		/// </summary>
		public void transform(IDataSourceCollection a, DataDefinition b, PluginCollection c = null)
		{
			ExpressionParser i = default(ExpressionParser);
			IExpressionSyntax j = default(IExpressionSyntax);
			IFieldDefinition k = default(IFieldDefinition);
			ObjectValueResolver n = default(ObjectValueResolver);
			AggregateValue o = default(AggregateValue);
			if ((object)b is ICalculateTransform)
			{
				ICalculateTransform d = (object)b as ICalculateTransform;
				List<string> e = b.names;
				using (List<IDataSource>.Enumerator f = a._dataSources.GetEnumerator())
				{
					while (f.MoveNext())
					{
						IDataSource g = f.Current;
						// When a names list exists, a source is skipped if its schema has no name
						// or if the index comparison against that list fails. With no list, every
						// source is processed.
						if (e != null && (g._schema.Name == null || ArrayExtensions.indexOf<string>(e, g._schema.Name) < ChartDataLoader.GetIntValue(0)))
						{
							continue;
						}
						string h = d.calculate;
						// The expression is parsed once per source, and the parsed tree is reused
						// for every item of that source.
						i = ExpressionParser._defaultSyntaxEngine();
						j = i.parse(h);
						k = null;
						foreach (object m in g._items)
						{
							n = new ObjectValueResolver(m);
							o = i.evaluate(j, n, null, c);
							// Items are changed in place. These values are written before the
							// duplicate-field check below, so they remain on the items even when
							// that check throws.
							EnumHelpers.setPropertyValue(m, d.outputAs, DataValueConverter.ToObject(o));
							// Only the first item decides the field's type, and later items'
							// values are not inspected. If the source has no items, k stays null
							// and null is what gets registered.
							if (k == null)
							{
								k = ResolveFieldDefinition(m, d.outputAs, g);
							}
						}
						// If a field with the output name already exists, a ChartTypeException is
						// thrown instead of overwriting it.
						if (DictionaryExtensions.GetOrDefault<string, IFieldDefinition>(g._schema._fields, d.outputAs) == null)
						{
							DictionaryExtensions.SetEntry<string, IFieldDefinition>(g._schema._fields, d.outputAs, k);
						}
						else
						{
							throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(77), new object[]
							{
								d.outputAs,
								TextResources.DecodeText("盈㼌鸒埄籍⾚堏湥皼ਇ", 58453)
							});
						}
					}
				}
			}
		}
		/// <summary>
		/// Starts from an UnknownDataField and replaces it with a typed field chosen by the runtime
		/// type of the value now stored on the item. The placeholder is returned unchanged if it is
		/// not an IChartDataField.
		/// </summary>
		private IFieldDefinition ResolveFieldDefinition(object a, string b, IDataSource c)
		{
			string e = null;
			IDateParser2 d = null;
			IFieldDefinition f = null;
			object g;
			e = c._schema.Name;
			f = new UnknownDataField(b, e);
			g = EnumHelpers.getPropertyValue(a, b);
			if (!(f is IChartDataField))
			{
				return f;
			}
			if (DoubleHelper.TypeOf(g) == TextResources.DecodeText("盈㽓鸑峇", 61269))
			{
				f = new NumberDataField(b, e);
			}
			else if (DoubleHelper.TypeOf(g) == TextResources.DecodeText("盈㾸鸉峑籖⼞堜湡皶咴渇眍", 63646))
			{
				// d is set to null above and never assigned, so this branch always produces a
				// StringDataField, and the date fields below receive a null parser.
				if (d == null || d._parseDate(g as string) == null)
				{
					f = new StringDataField(b, e);
				}
				else
				{
					f = new DateDataField(b, e, d);
				}
			}
			else if (g is ScriptDate && !DoubleHelper.isNaN((g as ScriptDate).valueOf()))
			{
				f = new DateDataField(b, e, d);
			}
			else if (DoubleHelper.TypeOf(g) == TextResources.DecodeText("盈㽒鸭峖籏⼘堔湅皇", 62416))
			{
				f = new BoolDataField(b, e);
			}
			return f;
		}
		/// <summary>
		/// Returns this instance for two interface names and null for any other name.
		/// </summary>
		public IInterfaceQuery queryInterface(string a)
		{
			if (a == TextResources.DecodeText("盈㾕鹡崚籏", 59690) || a == TextResources.DecodeText("盈㾸鸇崑", 61973))
			{
				return this;
			}
			return null;
		}
		/// <summary>
		/// One instance serves all callers. transform keeps no per-call state in fields and uses
		/// only locals and its arguments.
		/// </summary>
		public static readonly CalculatedFieldPlugin _defaultPlugin = new CalculatedFieldPlugin();
	}
	internal class ObjectValueResolver : IIdentifierResolver, IInterfaceQuery
	{
		private readonly object _item;
		public ObjectValueResolver(object a)
		{
			_item = a;
		}
		/// <summary>
		/// One reserved name returns the item itself. A name longer than a set length that starts
		/// with a fixed prefix has the rest after the prefix read from the item as a property path
		/// through PropertyAccessor. Any other name, or a null item in the path case, yields null.
		/// </summary>
		public object getIdentifierValue(string a)
		{
			if (a == TextResources.DecodeText("盈㿒鹄崈", 58781))
			{
				return _item;
			}
			if (a.Length > ChartDataLoader.GetIntValue(26) && StringExtensions.substring(a, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(57)) == TextResources.DecodeText("盈㼤鹜崇", 57466) && _item != null)
			{
				PropertyAccessor e = new PropertyAccessor(StringExtensions.substring(a, ChartDataLoader.GetDoubleValue(57)));
				return e._getValue(_item);
			}
			return null;
		}
		public IInterfaceQuery queryInterface(string a)
		{
			if (a == TextResources.DecodeText("盈㾺鸂崖罔", 61862))
			{
				return this;
			}
			return null;
		}
	}
}
