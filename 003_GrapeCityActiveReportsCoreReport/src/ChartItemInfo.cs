/*
 * Holds a chart item's name and title together with its source point; all three are set by the
 * constructor and can be replaced afterwards through the properties.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartItemInfo
    {
        public ChartItemInfo(string name, string title, IPoint source)
        {
            this._source = source;
            this._name = name;
            this._title = title;
        }

        private string _name;
        private string _title;
        private IPoint _source;

        public string Name
        {
            set { _name = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public IPoint Source
        {
            get { return _source; }
            set { _source = value; }
        }
    }
}
