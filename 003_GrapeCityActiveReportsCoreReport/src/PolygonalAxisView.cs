/*
 * Creates and positions the band-shaped ticks of a radial axis in a radar system.
 * CreateCategoryValueViews maps each data tick with a real value to an ArcElement covering a
 * sector band around that value and gathers the chart points whose X value matches it.
 * OnLayoutCompleted then goes through categoryValueCache and recomputes every band's sector with
 * the present radius and start angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolygonalAxisView : RadialAxisView
    {
        public PolygonalAxisView(ICoordinateSystemView a, IAxisDefinition b) : base(a, b)
        {
        }

        /// <summary>
        /// If Owner is a cartesian coordinate system, the id suffix is the prefix joined to this
        /// view's position among its horizontal axis views, which separates sibling axes. Any other
        /// owner uses the inherited suffix.
        /// </summary>
        protected override string GetIdSuffix()
        {
            if (Owner is ICartesianCoordinateSystem coordinateSystem)
            {
                return PolygonHelper.SerializeValue("RadarCoordinateSystemView_" + ObjectExtensions.toString(ArrayExtensions.indexOf<IAxisView>(coordinateSystem._getHorizontalAxisViews(), this)));
            }
            return base.GetIdSuffix();
        }

        protected override List<IAxisTick> CreateCategoryValueViews(IDataTickScale scaleModel)
        {
            List<IAxisTick> result = new List<IAxisTick>();
            var spanAngle = _startAngle();
            // The number of bands is niceMax − niceMin. If that is not positive, the tick count is
            // used instead, and a scale without ticks yields an empty list before any division
            // happens.
            double labelCount = scaleModel.niceMax() - scaleModel.niceMin();

            if (labelCount <= 0)
            {
                if (scaleModel._dataTicks().Count <= 0)
                    return result;
                labelCount = scaleModel._dataTicks().Count;
            }

            // The ring between the inner and outer radius is split evenly: _radius 80,
            // _innerRadius 0.25 and 3 bands give (80 − 20) / 3 = 20 per band.
            var sector = (_radius - _innerRadius * _radius) / labelCount;

            var colorDataList = scaleModel._dataTicks();
            //循环，拿到colorData的value、item、区域集合和颜色
            foreach (var colorData in colorDataList)
            {
                var value = scaleModel.value(colorData);
                if (!value.HasValue)
                    continue;
                if (DoubleHelper.isNaN(value))
                    continue;

                var center = (double)value.Value;
                // Outer and inner edges are center ± half a band, kept inside 0.._radius: with
                // band 20 and _radius 80, center 75 gives 80 and 65, and center 8 gives 18 and 0.
                var cr = center + sector / 2.0 > _radius ? _radius : center + sector / 2.0;
                var r = center - sector / 2.0 > 0 ? (center - sector / 2.0) : 0;
                var item = _itemValue(colorData);

                var plotItems = new List<IChartPointView>();
                IPlotViewBase[] plotViews = _getCoordinateSystemView()._getPlotViews();
                if (plotViews != null && plotViews.Length > 0)
                {
                    foreach (IPlotViewBase plot in plotViews)
                    {
                        //使用变量记录这一层循环所绑定的value，无法再下一次的遍历类，因为遍历类的遍历在PointView实例初始化后，之后关系变更无法拿到Value
                        plot._traversePointView<IEventState>((IChartPointView o, IEventState p) =>
                        {
                            if (!(o is ICartesianPointView pointView))
                                return;
                            // Matching uses exact double equality between the point's X scale
                            // value and center.
                            if ((pointView._getCartesianSeriesView()._getCartesianGroupView()._getXScaleValue(pointView) == center))
                            {
                                plotItems.Add(o);
                                return;
                            }
                        }, null);
                    }
                }

                var location = new SectorShape(new Point2D(CenterX, CenterY), cr, r, spanAngle, _sweep);

                var extendRect = new ArcElement(item, this, plotItems, location, center);
                extendRect._setTick(colorData);
                result.Push(extendRect);
            }
            return result;
        }

        protected override void OnLayoutCompleted()
        {
            //如果色阶未初始化完成则不用画
            if (categoryValueCache == null || categoryValueCache.Count <= 0)
                return;

            IAxisScaleModel model = _scaleModel;
            //拿到每一个色阶环的长度
            var sector = (_radius - _innerRadius * _radius) / categoryValueCache.Count;
            //开始角度
            var spanAngle = _startAngle();

            foreach (IAxisTick currentColorExtendRect in categoryValueCache)
            {
                // Null or NaN values skip the relayout, so those ticks keep their old location.
                // The band width is divided by categoryValueCache.Count.
                var value = model._value(currentColorExtendRect._getTick());
                if (!value.HasValue)
                    continue;
                if (DoubleHelper.isNaN(value))
                    continue;

                var center = (double)value.Value;
                var cr = center + sector / 2.0 > _radius ? _radius : center + sector / 2.0;
                var r = center - sector / 2.0 > 0 ? (center - sector / 2.0) : 0;
                var location = new SectorShape(new Point2D(CenterX, CenterY), cr, r, spanAngle,
                    _sweep);
                currentColorExtendRect._layout(location);
            }
        }
    }
}
