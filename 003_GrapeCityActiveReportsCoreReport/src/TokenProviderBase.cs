/*
 * Shared base for Sankey node token providers. It holds the node and a formatter and implements
 * identifier lookup, interface queries and default-format queries, leaving only getTokenValue to
 * subclasses. The formatter is chosen once, in the constructor.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Text;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class TokenProviderBase<T> : ISeriesElement, ITokenValueResolver, IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider where T : ISankeyNodeView
	{
		protected readonly T sankeyItem;
		protected readonly IFormatter stringFormatter;

		public abstract IStringFormatter getTokenValue(string name, string format, double? index);

		public TokenProviderBase(T dataItem, IFormatter stringFormatting)
		{
			this.sankeyItem = dataItem;
			// A null formatter is replaced by a default built from the node's plot plugin
			// collection, which needs a non-null dataItem.
			this.stringFormatter = (stringFormatting != null) ? stringFormatting : StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, dataItem._getSankeyPlotView()._getDefinition()._pluginCollection);
		}

		/// <summary>
		/// No default format or format type is offered, so both queries return null.
		/// </summary>
		public string _getDefaultFormat(IExpressionSyntax expressionSyntax)
		{
			return null;
		}


		public string _getDefaultFormatType()
		{
			return null;
		}


		public IFormatter _getStringFormatting()
		{
			return stringFormatter;
		}



		public object getIdentifierValue(string name)
		{
			// Text returns the node itself; a name longer than the data-item prefix that starts
			// with it is read as a property path on the node, and any other name gives null.
			if (name == CommonNames.Name_Text)
			{
				return sankeyItem;
			}
			else if (name.Length > CommonNames.Name_IDataItem.Length)
			{
				if (StringExtensions.substring(name, 0, CommonNames.Name_IDataItem.Length) == CommonNames.Name_IDataItem)
				{
					if (sankeyItem != null)
					{
						PropertyAccessor accessor = new PropertyAccessor(StringExtensions.substring(name, CommonNames.Name_IDataItem.Length));
						return accessor._getValue(sankeyItem);
					}
				}
			}
			return null;
		}

		public IInterfaceQuery queryInterface(string name)
		{
			if (name == CommonNames.Name_ISVGStringFormatProvider || name == CommonNames.Name_ISVGDefaultFormatProvider || name == CommonNames.Name_ISVGTokenValueProvider)
				return this;
			return null;
		}
	}
}
