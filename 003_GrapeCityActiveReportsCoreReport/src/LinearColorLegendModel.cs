/*
 * Legend model for a continuous color scale. It owns a GradientColorScale and holds optional
 * minimum, maximum and tick values. It maps a point to a color by scaling the point's aggregate of
 * the first descriptor's numeric field.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LinearColorLegendModel : LegendModel, ILinearColorLegend, ILegend, IInterfaceQuery
    {
        public IColorScale __linearScale { get; private set; }

        public double? __minimum { get; set; }

        public double? __maximum { get; set; }

        public List<double> __ticks { get; set; }

        public LinearColorLegendModel(ILegend from, ILegend to) : base(from, to)
        {
            __linearScale = new GradientColorScale(null, null);
        }

        /// <summary>
        /// Builds the gradient from the given degree value and the scale's current range.
        /// </summary>
        public ILinearGradient _linearColor(double value)
        {
            ILinearGradient colorScale = LinearGradient._fromDegree(value, _linearScale()._getRange());
            return colorScale;
        }

        public IColorScale _linearScale()
        {
            return __linearScale;
        }

        public List<double> _ticks()
        {
            return ArrayExtensions.slice(__ticks);
        }

        /// <summary>
        /// The format, color provider and point colors all come from the first descriptor only.
        /// </summary>
        public string _format()
        {
            return ArrayExtensions.Get(_definitions, 0)._format;
        }

        public IValueColorProvider _getColorProvider()
        {
            return ArrayExtensions.Get(_definitions, 0)._getPlotDefinition()._valueColorProvider;
        }

        /// <summary>
        /// Only a numeric field descriptor yields a color: the point's aggregate for that field is
        /// scaled to a ChartColor. A non-numeric descriptor or a missing value returns null.
        /// </summary>
        public IColor _getColorByPoint(IChartPointView point)
        {
            if (ArrayExtensions.Get(_definitions, 0) is INumericFieldDefinition definition)
            {
                double? value = (double?)point._getAggregateValue(definition._getFieldDefinition()._dataField, definition._aggregate);
                if (value.HasValue)
                {
                    return new ChartColor(_linearScale()._scaleValue(value.Value).color);
                }
            }
            return null;
        }
    }
}
