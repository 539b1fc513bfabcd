/*
 * Holds the style for a selected chart series, adding an adorners flag to the inherited series
 * style and copying it from another option when one is given.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SelectionStyleOption : ChartSeriesStyle, ISelectionStyleOption, IMarkerStyle, IChartOption, IAdornedProperties, IMarkerProperties
    {
        /// <summary>
        /// Passing null means nothing is copied here, so adorners keeps its default of false.
        /// </summary>
        public static SelectionStyleOption _buildEmptySelectionStyleOption()
        {
            return new SelectionStyleOption(null);
        }
        private bool _adorners;
        public bool adorners
        {
            get
            {
                return _adorners;
            }
            set
            {
                // Raises the change notification only when the value actually changes.
                if (_adorners != value)
                {
                    _adorners = value;
                    _onPropertyChanged(nameof(adorners));
                }
            }
        }
        public bool _getAdorners()
        {
            return _adorners;
        }
        /// <summary>
        /// Unlike the adorners setter, this raises no change notification.
        /// </summary>
        public void _setAdorners(bool v)
        {
            _adorners = v;
        }
        public SelectionStyleOption(ISelectionStyleOption rhs) : base(rhs)
        {
            if (rhs != null)
            {
                _adorners = rhs.adorners;
            }
        }
    }
}
