/*
 * Resolves text tokens for one category's rankflow legend entry. getTokenValue keeps the part of
 * the name before '#' and, based on the scope, looks up either the category value's data field or
 * the plot's category encoding. Any value it finds is wrapped in a FormattedValue with the stored
 * string formatter; an unknown scope or name, or missing data, gives null. The class also supplies
 * default number format values and type from the stored format. queryInterface returns the object
 * itself for three ids. Every field is set once in the constructor.
 */
using System;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class RankflowTokenResolver2 : ISeriesElement, ITokenValueResolver, IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider
	{
		private readonly IRankflowPlotView _plot;
		private readonly ICategoryValue _categoryValue;
		private readonly IFormat _numberFormat;
		private readonly IFormatter _stringFormatting;

		public RankflowTokenResolver2(IRankflowPlotView plot, ICategoryValue categoryValue, IFormat numberFormat, IFormatter stringFormatting)
		{
			_plot = plot;
			_categoryValue = categoryValue;
			_numberFormat = numberFormat;
			_stringFormatting = stringFormatting;
		}

		public IStringFormatter getTokenValue(string scope, string name, double? columnScopeRowIndex)
		{
			// Only the text before the first '#' is matched; for example, "x#y" becomes "x", and a
			// name without '#' is used whole.
			string valueParameter = name.Split('#')[0];
			if (scope == TextResources.DecodeText("", 58542))
			{
				return _getDataFieldTokenValue(valueParameter);
			}

			if (scope == TextResources.DecodeText("", 57470))
			{
				return _getCategoryTokenValue(valueParameter);
			}

			return null;
		}

		private IStringFormatter _getDataFieldTokenValue(string param)
		{
			// A missing field definition on the category value leaves every data-field token
			// unresolved.
			IDataFieldDefinition legendDefinition = _categoryValue._getDataFieldDefinition();
			if (legendDefinition == null)
			{
				return null;
			}

			if (param == TextResources.DecodeText("", 58123))
			{
				string label = legendDefinition._label;
				if (label != null)
				{
					return new FormattedValue((AggregateValue)label, _stringFormatting);
				}
				return null;
			}

			if (param == TextResources.DecodeText("", 61663))
			{
				// This reads the value definition at a loader-supplied index. It gives a result
				// only when that definition is aggregated and has an aggregate set.
				IValueEncoding valueDefinition = ArrayExtensions.Get<IValueEncoding>(((IRankflowPlotDataModel)_plot._getDefinition())._getValueDefinitions(), ChartDataLoader.GetIntValue(0));
				if (valueDefinition is IAggregatedValueEncoding)
				{
					Aggregate? valueAggregate = (valueDefinition as IAggregatedValueEncoding)._getAggregate();
					if (valueAggregate != null)
					{
						return new FormattedValue((AggregateValue)ValueConverter.AggregateToString(valueAggregate.Value), _stringFormatting);
					}
				}
				return null;
			}

			return null;
		}

		private IStringFormatter _getCategoryTokenValue(string param)
		{
			ICategoryEncoding definition = _plot._getDefinition()._getEncodingsDefinition()._getCategoryEncodingDefinition();
			// Category tokens resolve only when the encoding implements ICategoryEncoding2; any
			// other encoding gives null.
			if (definition is ICategoryEncoding2)
			{
				ICategoryEncoding2 encoding = (ICategoryEncoding2)definition;
				if (param == TextResources.DecodeText("", 62011))
				{
					string label = encoding._getDataFieldDefinition()._label;
					if (label != null)
					{
						return new FormattedValue((AggregateValue)label, _stringFormatting);
					}
					return null;
				}

				if (param == TextResources.DecodeText("", 57534))
				{
					// This token returns the category's own value, not the field label.
					AggregateValue legend = _categoryValue._getValue();
					if (legend != null)
					{
						return new FormattedValue(legend, _stringFormatting);
					}
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// No identifiers are resolved; every scope name gives null.
		/// </summary>
		public object getIdentifierValue(string scopeName)
		{
			return null;
		}

		/// <summary>
		/// Returns null when there is no number format or its value is not set;
		/// _getDefaultFormatType does the same check for the type.
		/// </summary>
		public string _getDefaultFormat(IExpressionSyntax location)
		{
			if (_numberFormat != null && _numberFormat.value != null)
			{
				return _numberFormat.value;
			}
			return null;
		}

		public string _getDefaultFormatType()
		{
			if (_numberFormat != null && _numberFormat.type != null)
			{
				return _numberFormat.type;
			}
			return null;
		}

		public IFormatter _getStringFormatting()
		{
			return _stringFormatting;
		}

		/// <summary>
		/// The same object answers all three interface ids.
		/// </summary>
		public IInterfaceQuery queryInterface(string id)
		{
			if (id == TextResources.DecodeText("", 58369) || id == TextResources.DecodeText("", 60205) || id == TextResources.DecodeText("", 58270))
			{
				return this;
			}

			return null;
		}
	}
}
