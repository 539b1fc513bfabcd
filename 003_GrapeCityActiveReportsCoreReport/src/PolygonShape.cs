/*
 * Describes a radial polyline by a center, a radius, a list of angles and a stroke width, all set
 * once in the constructor and exposed through read-only properties. Containment and intersection
 * tests always return false, so the shape never registers a hit. Equality and cloning treat the
 * angle list as a shared reference rather than comparing or copying its contents.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    //定义一个由圆心、半径和角度集合确定的折线 
    internal class PolygonShape : ShapeBase, IRadialLineShape, IShape
    {
        //折线原点
        private readonly IPoint _center;
        public IPoint center
        {
            get
            { return _center; }
        }
        //折线跨度
        private readonly double _radius;
        public double radius
        {
            get
            { return _radius; }
        }
        //角度集合
        private readonly List<double> _angles;
        public List<double> angles
        {
            get
            { return _angles; }
        }
        //折线线宽
        private readonly double _strokeWidth;
        [Obsolete("The \"IPolygonalLineShape.width\" has been deprecated; please use \"strokeWidth\" instead.")]
        public double width
        {
            get
            { return _strokeWidth; }
        }
        public double strokeWidth
        {
            get
            { return _strokeWidth; }
        }
        //折线构造函数
        public PolygonShape(IPoint center, double radius, List<double> angles, double strokeWidth)
        {
            _center = center;
            _radius = radius;
            // The caller's list is kept without copying, so later edits to it show through angles,
            // in clones and in equality checks.
            _angles = angles;
            _strokeWidth = strokeWidth;
        }
        //折线不需要实现
        public override bool _contains(IPoint point)
        {
            return false;
        }
        //折线不需要实现 
        public override bool _intersectsWith(IShape other)
        {
            return false;
        }
        public override string ShapeKind
        {
            get { return TextResources.DecodeText("`o|ye~lyzL~|zpuq}", 29); }
        }
        public override IInterfaceQuery queryInterface(string idf)
        {
            // Returns this object for one decoded interface identifier; any other identifier falls
            // back to the base implementation.
            if (idf == TextResources.DecodeText("`o|ye~lyzL~|zpuq}", 30))
                return this;
            return base.queryInterface(idf);
        }
        public override bool equalsWith(IShape other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            if (other is PolygonShape)
            {
                var otherPolyLine = other as PolygonShape;
                if (otherPolyLine.center.equalsWith(center)
                    && otherPolyLine.radius == radius
                    && otherPolyLine.angles == angles
                    && otherPolyLine.strokeWidth == strokeWidth
                    )
                    return true;
            }
            return false;
        }
        public override IShape clone()
        {
            // Passes the same center and angles objects, so the clone shares them with this shape.
            return new PolygonShape(center, radius, angles, strokeWidth);
        }
    }
}
