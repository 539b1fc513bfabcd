/*
 * Resolves token values when a legend item's title template is evaluated. The only token it
 * supports is LabelText, which becomes the item's current title wrapped in a FormattedValue. The
 * default format for every token is the legend's format string. When the caller passes no
 * formatter, the built-in string formatter is created from the legend definition's plugin
 * collection.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendItemFormatContext : ITokenValueResolver, IInterfaceQuery, IDefaultFormatProvider
    {
        private readonly String format;
        protected readonly LegendItemBase legendItem;
        protected readonly IFormatter formatting;
        public LegendItemFormatContext(LegendItemBase item, string format, IFormatter stringFormatting = null)
        {
            this.legendItem = item;
            this.format = format;
            this.formatting = stringFormatting != null ? stringFormatting : StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, item._legend._getDefinition()._pluginCollection);
        }

        /// <summary>
        /// A null token name, any name other than LabelText, or a null title returns null.
        /// </summary>
        public virtual IStringFormatter getTokenValue(string tokenName, string format, double? distance = default)
        {
            if(tokenName==null)
            {
                return null;
            }
            if (tokenName == "LabelText")
            {
                string title = this.legendItem._title();
                if (title!=null)
                {
                    return new FormattedValue((AggregateValue)title, this.formatting);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the legend format for every token, whatever the expression.
        /// </summary>
        public string _getDefaultFormat(IExpressionSyntax tokenvalue)
        {
            return this.format;
        }

        public string _getDefaultFormatType()
        {
            return null;
        }

        public IFormatter _getStringFormatting()
        {
            return this.formatting;
        }

        #region IInterfaceQuery
        /// <summary>
        /// Answers only its own fixed URN and returns null for any other.
        /// </summary>
        public IInterfaceQuery queryInterface(string uri)
        {
            if(uri == "urn:grapecity.com:dependencyobject:itemized-legend-item-value-context")
            {
                return this;
            }
            return null;
        }
        #endregion
    }
}
