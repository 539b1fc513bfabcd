/*
 * Infers a schema from a list of plain objects. BuildFields walks every property of every item and
 * asks CreateFieldDefinition for a field whenever the name has no definition yet. The choice
 * compares a sample value against the same property on all items, with FieldMatchContext holding
 * the name and sample that the every and any predicates read. Mixed types give a plain
 * DataFieldBase and uniform types give a typed field, while strings are tested with the date
 * parser to separate dates from text.
 */
using System;
using System.Collections.Generic;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SchemaFieldBuilder : DataSchemaBuilder
	{
		protected override Dictionary<string, IFieldDefinition> BuildFields(List<object> a, IDateParser2 b, IDataColumn c)
		{
			IFieldDefinition i = null;
			object j = null;
			Dictionary<string, IFieldDefinition> d = new Dictionary<string, IFieldDefinition>();
			foreach (object f in a)
			{
				foreach (string h in EnumHelpers.properties(f, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0))
				{
					// A stored null looks the same as a missing entry, so a name whose definition
					// came back null is retried with the next item's value. For example, items
					// {x:null} and {x:5} give null first, then a field built from 5.
					i = DictionaryExtensions.GetOrDefault<string, IFieldDefinition>(d, h);
					j = EnumHelpers.getPropertyValue(f, h);
					if (i == null)
					{
						DictionaryExtensions.SetEntry<string, IFieldDefinition>(d, h, i = CreateFieldDefinition(j, a, h, b, c));
					}
				}
			}
			return d;
		}
		private IFieldDefinition CreateFieldDefinition(object a, List<object> b, string c, IDateParser2 d, IDataColumn e)
		{
			SchemaFieldBuilder.FieldMatchContext f = new SchemaFieldBuilder.FieldMatchContext();
			f.fieldName = c;
			f.comparisonValue = a;
			if (f.comparisonValue == null)
			{
				// A null sample resolves only when every item lacks the value, which gives an
				// UnknownDataField. Otherwise null is returned so that a later item decides.
				if (!ArrayExtensions.every<object>(b, new Func<object, bool>(f.IsMissing)))
				{
					return null;
				}
				return new UnknownDataField(f.fieldName, e.name);
			}
			// If any item's value has a runtime type different from the sample's, the field
			// becomes a plain DataFieldBase.
			if (ArrayExtensions.AnyMatch<object>(b, new Func<object, bool>(f.HasDifferentType)))
			{
				return new DataFieldBase(f.fieldName, (DataType)ChartDataLoader.GetIntValue(0), e.name);
			}
			if (DoubleHelper.TypeOf(f.comparisonValue) == TextResources.DecodeText("盈㿉鸄峋籀⺽堌湅皉", 58675))
			{
				return new NumberDataField(f.fieldName, e.name);
			}
			if (DoubleHelper.TypeOf(f.comparisonValue) == TextResources.DecodeText("盈㿑鹜", 61529))
			{
				// A string that the parser d reads as a date becomes a DateDataField, and any
				// other string becomes a StringDataField.
				if (d._parseDate(NullableConversions._toStringOrNull(f.comparisonValue)) == null)
				{
					return new StringDataField(f.fieldName, e.name);
				}
				return new DateDataField(f.fieldName, e.name, d);
			}
			else if (ScriptOperators._isDate(f.comparisonValue))
			{
				return new DateDataField(f.fieldName, e.name, d);
			}
			else if (DoubleHelper.TypeOf(f.comparisonValue) == TextResources.DecodeText("盈㾹鸈峈籞⽋堉湡皀", 62412))
			{
				return new BoolDataField(f.fieldName, e.name);
			}
			// Values of any other type get no definition, so BuildFields retries the name with
			// later items.
			return null;
		}
		private sealed class FieldMatchContext
		{
			public string fieldName;
			public object comparisonValue;
			public FieldMatchContext()
			{
			}
			internal bool IsMissing(object c)
			{
				return EnumHelpers.getPropertyValue(c, fieldName) == null;
			}
			internal bool HasDifferentType(object c)
			{
				object d = EnumHelpers.getPropertyValue(c, fieldName);
				if (d == null)
				{
					// Null values take no part in the type comparison and return a fixed result
					// instead.
					return ChartDataLoader.GetIntValue(0) != 0;
				}
				return DoubleHelper.TypeOf(d) != DoubleHelper.TypeOf(comparisonValue);
			}
		}
	}
}
