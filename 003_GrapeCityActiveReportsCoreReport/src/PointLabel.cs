/*
 * Text holder that pairs a list of label strings with the chart point view they belong to. The
 * point is returned as it was given, and Text joins the stored strings with the _tokens._empty
 * separator.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class PointLabel : ITextHolder
    {
        private readonly List<string> _text;
        private readonly IChartPointView _pointView;

        /**
         * @constructor
         * @param text
         * @param point
         */
        public PointLabel(List<string> text, IChartPointView point)
        {
            _text = text;
            _pointView = point;
        }

        /**
         * get point
         */
        public IChartPointView _point()
        {
            return _pointView;
        }

        public string Text
        {
            get
            {
                // A null list gives null text rather than a joined string, so callers of Text must
                // handle null.
                if (_text != null)
                    return ArrayExtensions.Join(_text, _tokens._empty);
                return null;
            }
        }
    }
}
