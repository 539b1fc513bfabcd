/*
 * Resolves label tokens and identifiers for one Sankey node. The Text and Weight tokens come from
 * the node's value and weight, and the default format value and type come from the label option's
 * format. Identifiers that carry the data-item prefix are read as property paths on the node. All
 * formatting goes through one formatter fixed at construction.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Text;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LabelTokenProvider : ISeriesElement, ITokenValueResolver,
		IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider
	{
		private readonly ISankeyNodeView _dataItem;
		private readonly IFormatter _stringFormatting;
		private readonly DataLabelOptions2 _labelOption = null;
		public LabelTokenProvider(ISankeyNodeView dataItem, DataLabelOptions2 labelOption, IFormatter stringFormatting)
		{
			this._dataItem = dataItem;
			this._labelOption = labelOption;
			// With no formatter passed, a default is built from the plot definition's plugin
			// collection, so dataItem must be non-null even then.
			this._stringFormatting = (stringFormatting != null) ? stringFormatting : StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, dataItem._getSankeyPlotView()._getDefinition()._pluginCollection);
		}

		public string _getDefaultFormat(IExpressionSyntax expressionSyntax)
		{
			// _labelOption must be non-null here; the result is null when there is no format or
			// the format has no value.
			if (_labelOption.format != null)
			{
				if (_labelOption.format.value != null)
				{
					return _labelOption.format.value;
				}
			}
			return null;
		}

		public string _getDefaultFormatType()
		{
			if (_labelOption.format != null)
			{
				if (_labelOption.format.type != null)
				{
					return _labelOption.format.type;
				}
			}
			return null;
		}

		public IFormatter _getStringFormatting()
		{
			return _stringFormatting;
		}

		public IStringFormatter getTokenValue(string name, string format, double? index)
		{
			if (name == null) return null;
			// Any name other than Text or Weight yields null, and format and index are ignored.
			if (name == CommonNames.Name_Text)
			{
				return new FormattedValue(_dataItem._value, _stringFormatting);
			}

			if (name == CommonNames.Name_Weight)
			{
				return new FormattedValue((AggregateValue)_dataItem._weight(), _stringFormatting);
			}

			return null;
		}

		public object getIdentifierValue(string name)
		{
			if (name == CommonNames.Name_Text)
			{
				return _dataItem;
			}
			else if (name.Length > CommonNames.Name_IDataItem.Length)
			{
				if (StringExtensions.substring(name, 0, CommonNames.Name_IDataItem.Length) == CommonNames.Name_IDataItem)
				{
					if (_dataItem != null)
					{
						PropertyAccessor accessor = new PropertyAccessor(StringExtensions.substring(name, CommonNames.Name_IDataItem.Length));
						return accessor._getValue(_dataItem);
					}
				}
			}
			return null;
		}

		public IInterfaceQuery queryInterface(string name)
		{
			// Returns itself for the three provider names it implements and null for any other
			// name.
			if (name == CommonNames.Name_ISVGStringFormatProvider || name == CommonNames.Name_ISVGDefaultFormatProvider || name == CommonNames.Name_ISVGTokenValueProvider)
				return this;
			return null;
		}
	}
}
