/*
 * Builds a copy of a format option as a new TypedValue. The copy takes the source's strict-mode
 * flag when the source implements IStrictModeOption, then its option data, type and value.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FormatOptionCloner : ICloneFactory<IFormat>
    {
        public IFormat _cloneOf(IFormat a)
        {
            bool? strictScope = ((((a is IStrictModeOption))
                    ? (bool?)((IStrictModeOption)a)._strictMode
                    : default(bool?)));
            var result = new TypedValue(default(JsonElement?), strictScope);
            result._setOption(a.option());
            result.type = a.type;
            result.value = a.value;
            return result;
        }
        public static readonly FormatOptionCloner _formatOptionCloneMarker = new FormatOptionCloner();
    }
}
