/*
 * Holds an image source string and fulfils the loadable-image contract without doing any loading.
 * Width and height are always null, completion is reported from a looked-up flag, and _load calls
 * the callback straight away with this object.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class ImageSource : ILoadable, IImageInfo
    {
        private string _source;

        public ImageSource(string source)
        {
            Source = source;
        }

        public string Source
        {
            get
            {
                return _source;
            }

            private set
            {
                _source = value;
            }
        }

        public double? width
        {
            get
            {
                return null;
            }
        }

        public double? height
        {
            get
            {
                return null;
            }
        }

        public bool _isCompleted()
        {
            return ChartDataLoader.GetIntValue(1) != 0;
        }

        /// <summary>
        /// The callback runs synchronously before _load returns.
        /// </summary>
        public void _load(LoadCallback callback)
        {
            callback(this);
        }
    }
}
