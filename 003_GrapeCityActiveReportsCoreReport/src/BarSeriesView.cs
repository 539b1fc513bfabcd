/*
 * Lays out a bar series and picks which point view to create for each data point. CreatePointView
 * chooses polar or radial bullets first, then funnel shapes when the global bar options call for
 * them, and otherwise plain or range bars. The bottom and top widths come from plot-level options,
 * then global options, and are clamped and cached in nullable fields. The first computation
 * therefore fixes each width for this view. The cluster name and index are stored state, read and
 * written through get/set pairs.
 */
using System;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;
    class BarSeriesView : CartesianSeriesView2<ICartesianGroupView, IStackPointView>, IBarClusterView, ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
    {
        /// <summary>
        /// Cached results of _barBottom and _barTop; null means the width has not been computed
        /// yet.
        /// </summary>
        double? myBottomWidth, myTopWidth;
        double myBarIndexInCluster;
        string myCluster;
        public BarSeriesView(ICartesianGroupView paneView, ICartesianSeriesDataModel model) : base(paneView, model)
        {
            myBarIndexInCluster = 0;
            myCluster = "";
        }

        protected override IStackPointView CreatePointView(ICartesianSeriesView baseDataModel, ICartesianPointDataModel dataModel)
        {
            // Radial and polar axis modes take priority over every funnel setting, so such points
            // always become bullets.
            var axisMode = GetAxisMode();
            if (axisMode == AxisMode.Radial || axisMode == AxisMode.Polar)
            {
                return _buildBullet(baseDataModel, dataModel);
            }
            if (_isFunnel())
            {
                switch (_globalBarOption().funnelType)
                {
                    case FunnelType.None:
                        // With no funnel type, a funnel is drawn only when the widths differ, for
                        // example bottom 0.8 and top 0.2. Equal widths fall through to an ordinary
                        // bar.
                        if (_barBottom() != _barTop())
                        {
                            return _buildFunnel(baseDataModel, dataModel);
                        }
                        break;
                    case FunnelType.Triangle:
                        return _buildTriangle(baseDataModel, dataModel);
                    case FunnelType.Pyramid:
                        return _buildPyramid(baseDataModel, dataModel);
                    // Any other funnel type value falls through to a plain bar.
                    default:
                        break;
                }
            }
            return _buildBarPoint(baseDataModel, dataModel);
        }

        protected RotatedLayoutContext _buildBarPoint(ICartesianSeriesView baseDataModel, ICartesianPointDataModel dataModel)
        {
            // A range-encoded y value gets a RangeBarPoint that carries lower and upper values.
            // Any other encoding, or none, gets a plain rectangle point.
            var yValueDefinition = _getCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition();
            if (yValueDefinition != null)
            {
                if ((yValueDefinition as IRangeValueEncoding) != null)
                {
                    // The index passed is the number of point views the series already has, so
                    // points are numbered in creation order.
                    return new RangeBarPoint(baseDataModel, dataModel as IRangeDataPointModel, baseDataModel._getCartesianPointViews().Count, GetCartesianPlotView()._pointViewLayouter, null);
                }
            }
            return new RotatedLayoutContext(baseDataModel, dataModel, baseDataModel._getCartesianPointViews().Count, GetCartesianPlotView()._pointViewLayouter, null);
        }
        protected IDonutBarPointView _buildBullet(ICartesianSeriesView baseDataModel, ICartesianPointDataModel dataModel)
        {
            if (GetAxisMode() == AxisMode.Polar)
            {
                return new PolarBarPoint(baseDataModel, dataModel, baseDataModel._getCartesianPointViews().Count, GetCartesianPlotView()._pointViewLayouter, null);
            }
            return new RadialBarPoint(baseDataModel, dataModel, baseDataModel._getCartesianPointViews().Count, GetCartesianPlotView()._pointViewLayouter, null);
        }
        protected FunnelSeriesView _buildFunnel(ICartesianSeriesView baseDataModel, ICartesianPointDataModel dataModel)
        {
            return new FunnelSeriesView(baseDataModel, dataModel, baseDataModel._getCartesianPointViews().Count, null);
        }
        protected FunnelSeriesView _buildTriangle(ICartesianSeriesView baseDataModel, ICartesianPointDataModel dataModel)
        {
            return new FunnelLinkPoint(baseDataModel, dataModel, baseDataModel._getCartesianPointViews().Count, null);
        }
        protected FunnelBarPoint _buildPyramid(ICartesianSeriesView baseDataModel, ICartesianPointDataModel dataModel)
        {
            return new FunnelBarPoint(baseDataModel, dataModel, baseDataModel._getCartesianPointViews().Count, null);
        }

        /// <summary>
        /// Uses the same funnel rule as CreatePointView: true for Triangle or Pyramid, or for no
        /// funnel type with differing widths. A call computes and caches the widths it reads.
        /// </summary>
        public bool _isFunnel()
        {
            var funnelType = _globalBarOption().funnelType;
            if (funnelType == FunnelType.None && _barBottom() != _barTop())
            {
                return true;
            }
            if (FunnelType.Triangle == funnelType)
            {
                return true;
            }
            if (FunnelType.Pyramid == funnelType)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Global options come from the definition's DV config option, and plot options come from
        /// the plot config option.
        /// </summary>
        public IFunnelShape _globalBarOption()
        {
            return GetDefinition()._getDvConfigOption().bar;
        }
        public IChartOptionsSerializable _plotBarOption()
        {
            return GetDefinition()._plotConfigOption.bar;
        }

        /// <summary>
        /// Lookup order is plot bottomWidth, global bottomWidth, plot width, then global width. A
        /// missing or NaN result becomes 44. Any other value is clamped to 0..1, so 1.5 gives 1 and
        /// -0.2 gives 0. Later calls return the cached value without reading the options again.
        /// </summary>
        public double _barBottom()
        {
            if (myBottomWidth != null)
            {
                return (double)myBottomWidth;
            }

            var barBottom = _plotBarOption().bottomWidth;
            barBottom = barBottom == null ? _globalBarOption().bottomWidth : barBottom;
            barBottom = barBottom == null ? _plotBarOption().width : barBottom;
            barBottom = barBottom == null ? _globalBarOption().width : barBottom;
            if (barBottom == null || DoubleHelper.isNaN(barBottom))
            {
                myBottomWidth = 44;
            }
            else
            {
                if (barBottom > 1)
                {
                    barBottom = 1;
                }
                if (barBottom < 0)
                {
                    barBottom = 0;
                }
                myBottomWidth = barBottom;
            }

            return (double)myBottomWidth;
        }
        /// <summary>
        /// Uses the same fallback chain, clamping and caching as _barBottom, but starts from
        /// topWidth.
        /// </summary>
        public double _barTop()
        {
            if (myTopWidth != null)
            {
                return (double)myTopWidth;
            }

            var barTop = _plotBarOption().topWidth;
            barTop = barTop == null ? _globalBarOption().topWidth : barTop;
            barTop = barTop == null ? _plotBarOption().width : barTop;
            barTop = barTop == null ? _globalBarOption().width : barTop;
            if (barTop == null || DoubleHelper.isNaN(barTop))
            {
                myTopWidth = 44;
            }
            else
            {
                if (barTop > 1)
                {
                    barTop = 1;
                }
                if (barTop < 0)
                {
                    barTop = 0;
                }
                myTopWidth = barTop;
            }

            return (double)myTopWidth;
        }

        protected override void LayoutPointViews(IRenderSurface context, IRectangle rectangle, IRenderState config)
        {
            base.LayoutPointViews(context, rectangle, config);
        }

        /// <summary>
        /// Cluster index and name are plain stored values, which the constructor sets to 0 and an
        /// empty string.
        /// </summary>
        public double _getBarIndexInCluster()
        {
            return myBarIndexInCluster;
        }
        public void _setBarIndexInCluster(double index)
        {
            myBarIndexInCluster = index;
        }
        public string _getCluster()
        {
            return myCluster;
        }
        public void _setCluster(string cluster)
        {
            myCluster = cluster;
        }
    }
}
