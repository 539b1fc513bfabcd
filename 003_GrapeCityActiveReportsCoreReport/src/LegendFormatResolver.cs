/*
 * Chooses the display format for a field legend.
 */
using System;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendFormatResolver
    {
        public String ResolveFormat(IDataFieldDefinition definition)
        {
            // An explicit format on the field wins; otherwise a date field gets "DateTime" and any
            // other field gets null.
            if (definition._format != null)
            {
                return definition._format;
            }
            if (definition._dataField is IDateFieldDefinition)
            {
                return "DateTime";
            }
            return null;
        }

        public static readonly LegendFormatResolver Instance = new LegendFormatResolver();
    }
}
