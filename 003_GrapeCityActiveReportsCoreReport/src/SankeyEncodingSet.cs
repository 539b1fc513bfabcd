/*
 * The mutable set that SankeyEncodingBuilder fills before it is converted. It starts with empty
 * detail and value lists, and its category encoding starts as null.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyEncodingSet : EncodingSettings, IMutableSankeyEncodings
    {
        public SankeyEncodingSet() { _detailEncodingDefinitions = new List<IDetailEncoding>(); _valueEncodingDefinitions = new List<IValueEncoding>(); }
        public ISankeyCategoryEncoding _sankeyCategoryEncodingDefinition { get; set; }
        public List<IDetailEncoding> _detailEncodingDefinitions { get; set; }
        public List<IValueEncoding> _valueEncodingDefinitions { get; set; }
    }
}
