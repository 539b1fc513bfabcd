/*
 * Represents one series of a cartesian plot. It ties a group and an optional key provider to a
 * list of points that starts empty and is handed out as the same instance by points(). The
 * constructor looks up a per-series style in the plot's configured series styles. Other accessors
 * read from the group, the plot and that style, and the series style overrides plot-wide settings
 * where it sets a value.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesPoint2 : PlotSliceView, IPointsView, IDataItemsHost, IInterfaceQuery, ICartesianSeriesDataModel
    {
        private readonly ICartesianGroupDataModel group;
        private readonly IPointKeyProvider detailValue;
        /// <summary>
        /// Cached position of this series in the plot's series list; null until _index() first
        /// finds it.
        /// </summary>
        private int? index;
        private readonly List<ICartesianPointDataModel> pointList;
        private readonly SeriesStyle seriesStyle;
        private IColorScale gradientColorScale;

        public override List<IDataPoint> _points()
        {
            return ArrayExtensions.asArray<IDataPoint>(points());
        }

        public List<ICartesianPointDataModel> points()
        {
            return pointList;
        }

        public ICartesianPlotDataModel Plot()
        {
            return Plot2() as ICartesianPlotDataModel;
        }

        public IValueEncoding _valueDefinition()
        {
            return _group()._yValueDefinition();
        }

        public IPointKeyProvider _detailValue()
        {
            return detailValue;
        }

        public ICartesianGroupDataModel _group()
        {
            return group;
        }

        public AggregateValue _detail()
        {
            return _detailValue() == null ? null : _detailValue()._key();
        }

        public int _index()
        {
            // The scan compares by reference and the result is cached, so a later reorder of the
            // series list is not seen. If this series is absent, index stays null and Value throws
            // InvalidOperationException.
            if (index == null)
            {
                var s = Plot()._seriesList();
                for (int i = 0; i < s.Count; i++)
                {
                    if (ArrayExtensions.Get(s, i) == this)
                    {
                        index = i;
                        break;
                    }
                }
            }

            return index.Value;
        }

        /// <summary>
        /// True when every point value is null, including when there are no points at all.
        /// </summary>
        public bool _isNulls()
        {
            foreach (var point in points())
            {
                double? value = point._value();
                if (value != null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// False for an empty list; true as soon as one point value is null.
        /// </summary>
        public bool _containsNull()
        {
            foreach (var point in points())
            {
                var value = point._value();
                if (value == null)
                    return true;
            }

            return false;
        }

        public SeriesStyle _seriesStyle()
        {
            return seriesStyle;
        }

        public SeriesPoint2(ICartesianPlotDataModel plot, ICartesianGroupDataModel group, IPointKeyProvider value, ISlice slice) : base(plot, slice)
        {
            this.group = group;
            detailValue = value;

            pointList = new List<ICartesianPointDataModel>();

            // Must run after group and detailValue are assigned, because FindMatchingStyle reads
            // both through _valueDefinition() and _detailValue().
            seriesStyle = FindMatchingStyle(plot._definition()._plotConfigOption.seriesStyles);
        }

        protected SeriesStyle FindMatchingStyle(List<global::SeriesStyle> so)
        {         
            // The first style whose value field equals the group's Y value identifier and whose
            // key matches this series' detail key wins, and a clone of it is returned. With no
            // value definition or no key provider, nothing matches and the result is null.
            foreach (global::SeriesStyle o in so)
            {
                if (_valueDefinition() == null || _valueDefinition()._getIdentifier() != o.valueField)
                    continue;

                if (_detailValue() == null ||
                    !ChartOptionConverter._isDataEqualsConfigData(_detailValue()._key(), o.key))
                    continue;

                return (SeriesStyle)SeriesStyleOptionCloner._seriesStyleOptionCloneMarker._cloneOf(o);
                
            }

            return null;
        }

        public IColorScale _getGradientColorScale()
        {
            return gradientColorScale;
        }

        public void _setGradientColorScale(IColorScale gradientScale)
        {
            gradientColorScale = gradientScale;
        }

        /// <summary>
        /// The plot-level setting is the default. A non-null symbols value on this series' style
        /// replaces it, while a null one falls back to the plot value.
        /// </summary>
        public bool? _symbols()
        {
            bool? symbols = Plot2()._definition()._plotConfigOption.symbols;
            var seriesStyle = _seriesStyle() as global::SeriesStyle;

            if (seriesStyle != null && seriesStyle.symbols != null)
            {
                symbols = seriesStyle.symbols;
            }

            return symbols;
        }
    }
}
