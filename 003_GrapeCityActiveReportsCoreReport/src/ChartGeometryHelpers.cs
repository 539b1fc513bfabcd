/*
 * Static geometry and text helpers for placing chart labels and annotations. Path strings and
 * coordinate strings are parsed into an intermediate form and then resolved, against the plot's
 * point views or into a point. Template text is evaluated against a Cartesian point's encodings
 * and formats. The axis-direction helpers build X and Y unit vectors, allowing for polar modes,
 * swapped axes and reversed scales. The label helpers then use such vectors to name rectangle
 * corners and edge midpoints. No state is kept, so each call depends only on its arguments.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// components functions of point label.
    /// </summary>
    internal class ChartGeometryHelpers
    {
        #region parsePointPath
        /// <summary>
        /// The filter tree is resolved against every point view of the plot, not a subset. When the
        /// parser produces no tree, the result is null rather than an empty list.
        /// </summary>
        static public List<IChartPointView> _parsePointPath(IPlotViewBase definitionOfLabel, string path)
        {
            List<IFilterElement> ast = FilterParser._defaultBuilder._build(path);
            if (ast != null)
            {
                PointPathResolver result = new PointPathResolver(ast);
                return result._build(definitionOfLabel._getPointViews());
            }

            return null;
        }
        #endregion

        #region parseCoordinateValue
        /// <summary>
        /// This uses the same two steps as path parsing: the parsed expression holder is turned
        /// into a point by ChartPointBuilder, and null is returned when parsing yields nothing.
        /// </summary>
        static public IPoint2D _parseCoordinateValue(string val)
        {
            IExpressionHolder parser = ExpressionSourceBuilder._defaultBuilder._build(val);
            if (parser != null)
            {
                ChartPointBuilder resolver = new ChartPointBuilder(parser);
                return resolver._build();
            }
            return null;
        }

        #endregion

        #region parse TextBoundValues
        /// <summary>
        /// Only Cartesian point views are evaluated. Any other view, or a null view, gets val back
        /// unchanged. The template is evaluated with the plot's text encodings, its string
        /// formatting, the data-label format override and the plot's plugins. The resulting lines
        /// are joined with single spaces.
        /// </summary>
        static public string _parseTextBoundValues(IView option, string val)
        {
            if (option != null)
            {
                if (option is IChartPointView)
                {
                    if (option is ICartesianPointView)
                    {
                        ICartesianPointView v = option as ICartesianPointView;

                        TemplateParser expressionParser = TemplateParser._defaultSyntaxEngine();
                        ITemplateExpression ast = expressionParser.parse(val);

                        var textEncodings = v._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._encodingsDefinition._textEncodingDefinitions;
                        var plugins = v._getPlotView()._getDefinition()._plotConfigOption.plugins;
                        var pluginCollection = v._getPlotView()._getDefinition()._pluginCollection;
                        var bParameters = new FieldTokenResolver(v, textEncodings, v._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._stringFormatting(), v);
                        var expressionParameters = new FormatOverrideResolver(v._getPlotView()._dataPointDataLabelOption().format, v);
                        string text = expressionParser.evaluate(ast, new FormatContext(bParameters, v, expressionParameters), plugins, pluginCollection);

                        // If _toLines gives null, the evaluated text is dropped and the raw
                        // template string val is returned instead.
                        List<string> lines = v._toLines(text);
                        if (lines != null)
                            return ArrayExtensions.Join(lines, " ");
                    }
                }
            }
            return val;
        }
        #endregion

        #region check AxisReverse
        // 检查X轴是否反向
        static public bool _xReversed(ICartesianGroupView cartesian)
        {
            return cartesian._xAxisView()._scaleModel._getReversed();
        }

        // 检查Y轴是否反向
        static public bool _yReversed(ICartesianGroupView cartesian)
        {
            return cartesian._yAxisView()._scaleModel._getReversed();
        }
        #endregion

        #region get plotview`s XYAxis direction
        // 获取直角坐标系的x、y轴方向
        static public AxisDirections _getXYDirection(ICartesianGroupView cartesian, double? angle = null)
        {
            // In Cartesian mode the defaults are the plain horizontal and vertical unit vectors.
            Vector2D2 xDir = Vector2D2.horizon();
            Vector2D2 yDir = Vector2D2.vertical();
            AxisMode axisMode = cartesian._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();

            // In radial and polygonal modes the axes are the rays at angle and at angle plus π/2
            // radians. A missing angle counts as 0, which gives (1,0) and (0,1).
            if (axisMode == AxisMode.Radial || axisMode == AxisMode.Polygonal)
            {
                if (angle == null)
                {
                    angle = 0.0;
                }

                //极坐标概念中，X轴是角度为0°射线的方向，Y轴方向是角度为90°射线的方向。
                xDir = new Vector2D2(Math.Cos(angle.Value), Math.Sin(angle.Value));
                yDir = new Vector2D2(Math.Cos(angle.Value + Math.PI / 2.0), Math.Sin(angle.Value + Math.PI / 2.0));
            }

            //X、Y轴方向与方向控制量保持一致
            if (cartesian._getCartesianPlotView()._isSwapedAxes())
            {
                // The swap is done before the reversals. With swapped axes, the X reversal
                // therefore flips the vector that started out vertical.
                Vector2D2 tmp = xDir;
                xDir = yDir;
                yDir = tmp;
            }
            xDir = _xReversed(cartesian) ? xDir.reverse() : xDir;
            yDir = _yReversed(cartesian) ? yDir.reverse() : yDir;

            return new AxisDirections(xDir, yDir);
        }
        #endregion

        #region getPlotAutoDirection

        // 获取 title 等的 XYDir
        static public AxisDirections _PointAutoDirectionBuilder(ICartesianPointView point)
        {
            // In radial or polygonal mode both vectors stay null unless the point is a donut bar
            // point, and the result then carries null vectors.
            Vector2D2 xDir = null, yDir = null;
            AxisMode axisMode = point._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();

            if (axisMode == AxisMode.Radial || axisMode == AxisMode.Polygonal)
            {
                if (point is IDonutBarPointView)
                {
                    IDonutBarPointView pie = point as IDonutBarPointView;
                    // Y points outward along the slice's mid-angle and X is a quarter turn ahead.
                    // For example, start 0 and sweep π give angle π/2, so yDir is (0,1) and xDir
                    // is about (-1,0).
                    double angle = pie._getStartAngle() + pie._getSweep() / 2.0;
                    yDir = new Vector2D2(Math.Cos(angle), Math.Sin(angle));
                    xDir = new Vector2D2(Math.Cos(angle + Math.PI / 2.0), Math.Sin(angle + Math.PI / 2.0));
                }
            }
            else
            {
                // 获取直角坐标系的 X Y 轴
                AxisDirections dir = _getXYDirection(point._getCartesianSeriesView()._getCartesianGroupView());
                xDir = dir.xDir;
                yDir = dir.yDir;

                // 反向交换 Y 轴
                if (!point._isPositive())
                {
                    // A point that is not positive gets its Y direction flipped.
                    yDir = yDir.reverse();
                }

                // 如果旋转方向不为正 反向 X 轴
                if (yDir.cross(xDir) < 0)
                {
                    // Flipping X negates the cross product, so on return yDir.cross(xDir) is never
                    // negative.
                    xDir = xDir.reverse();
                }
            }

            return new AxisDirections(xDir, yDir);
        }

        // 重新构造尺寸，用于校正label包裹
        static public RectAttachmentInfo _getRotateRectangleFromRectAndDir(Vector2D2 relativeOffsetTransposeToID, Vector2D2 yDirection, IRectangle rect)
        {
            // A null rect gives null. Otherwise the corners are sorted by their projection on
            // yDirection, largest first. The first two become the top corners and the last two the
            // bottom ones. Within each pair, the larger projection on relativeOffsetTransposeToID
            // is the right corner. For example, with Left 0, Top 0, right 10, bottom 5, yDirection
            // (0,1) and offset (1,0), the corners with Y 5 rank first, so rightTop is (10,5).
            if (rect != null)
            {
                RectAttachmentInfo rel = new RectAttachmentInfo();
                Vector2D2 p1 = new Vector2D2(rect.Left, rect.Top),
                    p2 = new Vector2D2(rect.right, rect.Top),
                    p3 = new Vector2D2(rect.Left, rect.bottom),
                    p4 = new Vector2D2(rect.right, rect.bottom);
                List<Vector2D2> points = new List<Vector2D2>() { p1, p2, p3, p4 };
                // 排序 反向量
                ArrayExtensions.Sort(points, (l, r) => r.Dot(yDirection) - l.Dot(yDirection));

                // When the two projections are equal, the else branch makes points[1] the right
                // corner.
                if (points[0].Dot(relativeOffsetTransposeToID) > points[1].Dot(relativeOffsetTransposeToID))
                {
                    rel.rightTop = new Point2D(points[0].X, points[0].Y);
                    rel.leftTop = new Point2D(points[1].X, points[1].Y);
                }
                else
                {
                    rel.rightTop = new Point2D(points[1].X, points[1].Y);
                    rel.leftTop = new Point2D(points[0].X, points[0].Y);
                }

                if (points[3].Dot(relativeOffsetTransposeToID) > points[2].Dot(relativeOffsetTransposeToID))
                {
                    rel.rightBottom = new Point2D(points[3].X, points[3].Y);
                    rel.leftBottom = new Point2D(points[2].X, points[2].Y);
                }
                else
                {
                    rel.rightBottom = new Point2D(points[2].X, points[2].Y);
                    rel.leftBottom = new Point2D(points[3].X, points[3].Y);
                }
                return rel;
            }

            return null;
        }

        #region getRectangleAttachmentPoints
        /// <summary>
        /// 获得矩形上中下左右的中点
        /// </summary>
        static public List<IPoint> getRectangleAttachmentPoints(AttachmentRectangle rect)
        {
            // The midpoints come in the order bottom, left, top, right edge. There is no null
            // check, so rect and all four of its corners must be set.
            return new List<IPoint>() {
                new Point2D(
                    (rect.leftBottom.X + rect.rightBottom.X) / 2,
                    (rect.leftBottom.Y + rect.rightBottom.Y) / 2
                ),
                new Point2D(
                    (rect.leftBottom.X + rect.leftTop.X) / 2,
                    (rect.leftBottom.Y + rect.leftTop.Y) / 2
                ),
                new Point2D(
                    (rect.leftTop.X + rect.rightTop.X) / 2,
                    (rect.leftTop.Y + rect.rightTop.Y) / 2
                ),
                new Point2D(
                    (rect.rightTop.X + rect.rightBottom.X) / 2,
                    (rect.rightTop.Y + rect.rightBottom.Y) / 2
                ),
            };
        }
        #endregion

        #region getRadialOriginAngle
        /// <summary>
        /// Outside radial and polygonal modes this returns null. Otherwise an explicit origin angle
        /// on the horizontal axis view takes precedence. Failing that, the scale axis is the
        /// vertical view when axes are swapped and the horizontal one otherwise. Its configured
        /// origin is used, or 0 for percentage or stacked groups or when no origin is set.
        /// </summary>
        static public double? getRadialOriginAngle(ICartesianGroupView view)
        {
            AxisMode axisMode = view._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();

            if ((axisMode == AxisMode.Radial || axisMode == AxisMode.Polygonal))
            {
                // In these modes both axis views must implement IRadialAxisLayout, because the
                // results of the as casts are used without checks.
                IRadialAxisLayout valueAxisView = view._horizontalAxisView() as IRadialAxisLayout;
                double? cartesianOriginAngle = valueAxisView._getOriginAngle();
                if (cartesianOriginAngle != null)
                    return valueAxisView._getOriginAngle();

                IRadialAxisLayout verticalAxisView = view._verticalAxisView() as IRadialAxisLayout;
                IAxisView scaleView = view._getCartesianPlotView()._isSwapedAxes() ? verticalAxisView : valueAxisView;
                double origin2;
                if (!view._isPercentage() && !view._isStack() && scaleView._getDefinition()._option.origin != null)
                {
                    origin2 = scaleView._getDefinition()._option.origin.Value;
                }
                else
                {
                    origin2 = 0.0;
                }

                // The origin value is always converted through the vertical axis scale, even when
                // scaleView is the horizontal axis.
                return verticalAxisView._scaleModel._value(origin2);
            }

            return null;
        }
        #endregion
        #endregion
    }
}
