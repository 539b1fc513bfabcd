/*
 * Resolves label tokens for one rankflow series view and supplies its default format and
 * formatter. Only the "field" scope is answered: "_intVal" gives the view's rank, "_val" the key
 * of the detail value, and "_lbl" the label of the detail's data field, each wrapped with the
 * shared formatter. A missing detail, key or label gives null, and so do unknown names and scopes.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.ActiveReports.Core.Rendering.Dom;
    using GrapeCity.ActiveReports.Core.Rendering;
    using GrapeCity.ActiveReports.Core.Data;
    using System;

    internal class RankflowTokenResolver : ISeriesElement, ITokenValueResolver, IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider
    {
        private readonly IRankflowSeriesView seriesView;
        private readonly IFormat format;
        private readonly IFormatter formatter;

        public RankflowTokenResolver(IRankflowSeriesView seriesView, IFormat format, IFormatter formatter)
        {
            this.seriesView = seriesView;
            this.format = format;
            this.formatter = formatter;
        }

        /// <summary>
        /// The index is ignored; the value always comes from the view's current state.
        /// </summary>
        public IStringFormatter getTokenValue(string scope, string name, System.Nullable<double> index)
        {
            return (scope == "field") ? ResolveFieldValue(name) : null;
        }

        private IStringFormatter ResolveFieldValue(string name)
        {
            if (name == "_intVal")
            {
                // The rank goes through a double cast before it becomes an aggregate value for the
                // formatter.
                return new FormattedValue((AggregateValue)(double)seriesView._getRankValue(), formatter);
            }

            if (name == "_val")
            {
                var detail = seriesView._getDetailValue();
                if (detail != null)
                {
                    var key = detail._key();
                    // A missing key gives null rather than a formatted value.
                    if (key != (AggregateValue)null)
                    {
                        return new FormattedValue(key, formatter);
                    }
                }

                return null;
            }

            if (name == "_lbl")
            {
                var detail = seriesView._getDetailValue();
                if (detail != null)
                {
                    if (detail._definition() != null)
                    {
                        // The label is read from the data field of the detail's definition. A null
                        // definition or a null label gives null.
                        string label = detail._definition()._dataFieldDefinition._label;
                        if (label != null)
                        {
                            return new FormattedValue((AggregateValue)label, formatter);
                        }
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// No identifiers are resolved here; every name gives null.
        /// </summary>
        public object getIdentifierValue(string name)
        {
            return null;
        }

        public string _getDefaultFormat(IExpressionSyntax syntax)
        {
            // Returns null when no format was given or its value is unset. The format type method
            // below follows the same rule for the type.
            if (format != null)
            {
                if (format.value != null)
                {
                    return format.value;
                }
            }

            return null;
        }

        public string _getDefaultFormatType()
        {
            if (format != null)
            {
                if (format.type != null)
                {
                    return format.type;
                }
            }

            return null;
        }

        public IFormatter _getStringFormatting()
        {
            return formatter;
        }

        public IInterfaceQuery queryInterface(string interfaceName)
        {
            // Returns this for "tokenValue", "stringFormatting" and one more name read from text
            // resources; any other name gives null.
            return
                (
                    (interfaceName == "tokenValue")
                    || (interfaceName == "stringFormatting")
                    || (interfaceName == TextResources.DecodeText("", 62508))
                )
                ? this
                : null;
        }
    }
}
