/*
 * Base class for shape geometries whose hit tests run over a set of paths that subclasses supply
 * through GetHitPoints. _contain accepts a point that lies inside any path's fill or, when the
 * stroke width is positive, on its stroke. _containStroke checks only the stroke, using a padded
 * width. Refresh and draw are no-ops here, so a subclass adds behaviour only where it needs it.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Infrastructure;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Chart.CSharp;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class HitTestableShape : IShapeGeometry
    {
        private double strokeWidthValue;
        public abstract IRectangle GetBox();
        public abstract IPoint _junction(IMatrix matrix, PointAttachmentInfo info);
        protected abstract List<IPath> GetHitPoints();
        public double strokeWidth
        {
        get
        {
            return this.strokeWidthValue;
        }
        // NaN is stored as 0, and every other value, negative ones included, is kept as given.
        set
        {
            if (((value != 0) && DoubleHelper.isNaN(value)) == false)
            {
                this.strokeWidthValue = value;
            }
            else
            {
                this.strokeWidthValue = 0;
            }
        }
    }
        
        public HitTestableShape():base()
        {
            this.strokeWidthValue = 0;
        }
        
        public virtual void _refresh(IRenderSurface surface)
        {
        }
        
        public virtual void _renderRefresh(IRenderSurface surface)
        {
        }
        
        public virtual void Draw(IRenderSurface surface)
        {
        }
        
        /// <summary>
        /// GetHitPoints is called again for each test. The paths are checked in order and the first
        /// one that hits returns true. With a stroke width of 0, only path interiors count.
        /// </summary>
        public virtual bool _contain(IPoint point)
        {
            HitTester tester = new HitTester();
            double stroke = this.strokeWidth;
            using (var paths=this.GetHitPoints().GetEnumerator())while (paths.MoveNext()){
            IPath path=paths.Current;
            if (tester.contain(path, point.X, point.Y))
            {
                return true;
            }
            
            if ((stroke > 0))
            {
                if (tester.containStroke(path, stroke, point.X, point.Y))
                {
                    return true;
                }
            }
            }
            
            return false;
        }
        
        /// <summary>
        /// Always returns false when the stroke width is 0 or less. Otherwise it tests each path's
        /// stroke with a padding derived from the width instead of the raw width.
        /// </summary>
        public bool _containStroke(IPoint point)
        {
        HitTester tester = new HitTester();
        double stroke = this.strokeWidth;
        if ((stroke > 0))
        {
        using (var paths=this.GetHitPoints().GetEnumerator())while (paths.MoveNext()){
        IPath path=paths.Current;
        if (tester.containStroke(path, GeometryUtils._getAppropriateHitestPaddingBy(stroke), point.X, point.Y))
        {
            return true;
        }
        }
    }
    
    return false;
}
    }
}
