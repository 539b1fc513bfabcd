/*
 * Holds a read-only record of a plotted element. It keeps the element's location, its view and any
 * extra data, all set once in the constructor.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Runtime.CompilerServices;

    using GrapeCity.DataVisualization.Options;

    using GrapeCity.DataVisualization.Chart;

    internal class PlotElementInfo
    {
        private IPoint pointValue;

        private IElementView modelValue;

        private object additionValue;

        public IPoint point
        {
            get
            {
                return pointValue;
            }

            private set
            {
                pointValue = value;
            }
        }

        public IElementView model
        {
            get
            {
                return modelValue;
            }

            private set
            {
                modelValue = value;
            }
        }

        public object addition
        {
            get
            {
                return additionValue;
            }

            private set
            {
                additionValue = value;
            }
        }

        /// <summary>
        /// Only location, view and additionData are stored, so additionData stays null unless it is
        /// passed in.
        /// </summary>
        public PlotElementInfo(IPoint location, IElementView view, object item, ElementType elementType, object additionData = null)
        {
            point = location;
            model = view;
            addition = additionData;
        }
    }
}
