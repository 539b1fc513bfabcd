/*
 * Selection style that adds a single adorners flag to the series style. The flag defaults to false
 * before any JSON is loaded over it.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SelectionStyleModel : SeriesStyle, ISelectionStyleOption, IMarkerStyle, IChartOption, IAdornedProperties, IMarkerProperties
    {
        private bool _adorners;

        /// <summary>
        /// The false passed to the converter matches the constructor default.
        /// </summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
        public bool adorners
        {
            get => this._adorners;
            set
            {
                if (this._adorners != value) { this._adorners = value; }
            }
        }
        /// <summary>
        /// Direct field accessors that bypass the adorners property setter.
        /// </summary>
        public bool _getAdorners() { return this._adorners; }
        public void _setAdorners(bool value) { this._adorners = value; }
        public SelectionStyleModel(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this._adorners = false;
            if (json != null) { OptionHelper.LoadOptions<SelectionStyleModel>(this, json, mutate); }
        }
    }
}
