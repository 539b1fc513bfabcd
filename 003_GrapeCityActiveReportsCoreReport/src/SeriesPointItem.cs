/*
 * Provides the shared parts of a label element that belongs to a chart point. It gives the label
 * an id built from its point's id, makes the point view its parent, takes its stroke from the
 * point colour, and lets it show only while both the point and the label are visible.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.CSharp;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class SeriesPointItem<T0> : ChartElementBase<T0>, IPointItem, IChartElement2, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding, IIdentifiable where T0 : ChartItemBase
    {
        /// <summary>
        /// Built on the first GetId call and never rebuilt, so a later change to the point's id
        /// does not change this label's id.
        /// </summary>
        private string cachedId;
        protected IChartPointView pointView;
        /// <summary>
        /// The id is the point view's id, a space and a serialized suffix, so one point's label id
        /// is kept apart from the point's own id.
        /// </summary>
        public string GetId()
        {
            if ((cachedId == null))
            {
                cachedId = _pointView().GetId() + " " + BuildIdSuffix();
            }
            
            return cachedId;
        }
        
        protected string BuildIdSuffix()
        {
            return PolygonHelper.SerializeValue("Label");
        }
        
        public IChartPointView _pointView()
        {
            return pointView;
        }
        
        public override IElementView parent
        {
        get
        {
            return pointView;
        }
    }
        
        protected override IColor BuildStroke()
        {
            return pointView._getPointColor();
        }
        
        /// <summary>
        /// A hidden point hides its label, whatever the label's own visibility flag says.
        /// </summary>
        public override bool _isVisible()
        {
            if (!_pointView()._isVisible())
            {
                return false;
            }
            
            return this._visible;
        }
        /// <summary>
        /// pointView must be assigned before GetLabelText is called, because the text is read from
        /// that point's data label.
        /// </summary>
        private sealed class LabelTextHolder
        {
        public IChartPointView pointView;
        public LabelTextHolder()
        {
        }
        
        internal string GetLabelText()
        {
            return this.pointView._dataLabel().Text;
        }
    }
    }}
