/*
 * Resolves a legend text token for one chart point. It first treats the token as a field name
 * among the aggregated field encodings. If that lookup gives nothing, it passes the request on to
 * a fallback resolver. The point view, formatter, encoding list and fallback are set in the
 * constructor and reused for every lookup.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FieldTokenResolver : ITokenValueResolver, IInterfaceQuery
    {
        private readonly IChartPointView _pointView;
        private readonly IFormatter _formatter;
        private readonly List<IAggregatedFieldEncoding> _encodings;
        private readonly ITokenValueResolver _fallback;

        public FieldTokenResolver(IChartPointView pointView, List<IAggregatedFieldEncoding> encodings, IFormatter formatter, ITokenValueResolver fallback)
        {
            _pointView = pointView;
            _formatter = formatter;
            _fallback = fallback;
            _encodings = encodings;
        }

        /// <summary>
        /// A null result from the field lookup means either no encoding has this field name or the
        /// property is not one the lookup answers. For example, token "Sales" with property "Color"
        /// reaches _fallback. The value argument is used only by the fallback.
        /// </summary>
        public IStringFormatter getTokenValue(string token, string property, double? value)
        {
            IStringFormatter result = TokenPropertyResolver._getTokenProperty(token, _pointView, _encodings, _formatter, property);
            if (result != null)
            {
                return result;
            }

            return _fallback.getTokenValue(token, property, value);
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // The name must match this exact string, and the resolver then answers with itself.
            // Any other name yields null.
            if (name == "GrapeCity.ActiveReports.Core.ReportItems.Chart.Internal.ExpressionRuntime")
            {
                return this;
            }

            return null;
        }
    }
}
