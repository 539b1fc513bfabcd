/*
 * Holds a line's start and end points so they can be animated through the IInterpolable contract.
 * assign copies cloned points from another link, and lerp moves both ends between two links. clone
 * makes a fresh instance filled by assign. _updateLocation stores the given point objects
 * directly, without cloning. Comparison takes into account which points are null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LineTransformInfo : IPointLink, IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
    {
        protected IPoint startPoint;
        protected IPoint endPoint;
        
        public LineTransformInfo()
        {
            this.startPoint = null;
            this.endPoint = null;
        }

        public void init()
        {
            startPoint = null;
            endPoint = null;
        }

        /// <summary>
        /// other must implement IPointLink, or the as-cast yields null and the calls throw. A null
        /// point in other leaves the current point unchanged instead of clearing it.
        /// </summary>
        public void assign(IInterpolable other)
        {
            var otherInfo = other as IPointLink;
            if (otherInfo._getStart() != null)
            {
                startPoint = otherInfo._getStart().clone();
            }
            if (otherInfo._getEnd() != null)
            {
                endPoint = otherInfo._getEnd().clone();
            }

        }

        /// <summary>
        /// Both links must have non-null start and end points, because _lerp reads X and Y from
        /// each one. Each coordinate is interpolated on its own with the same t.
        /// </summary>
        public void lerp(IInterpolable from, IInterpolable to, double t)
        {
            var fromInfo = from as IPointLink;
            var toInfo = to as IPointLink;

            startPoint = _lerp(fromInfo._getStart(), toInfo._getStart(), t);
            endPoint = _lerp(fromInfo._getEnd(), toInfo._getEnd(), t);
        }

        IPoint _lerp(IPoint from, IPoint to, double t)
        {
            var x = ChartHelpers.InterpolateLinear(from.X, to.X, t);
            var y = ChartHelpers.InterpolateLinear(from.Y, to.Y, t);
            return new Point2D(x,y);
        }

        /// <summary>
        /// Only another LineTransformInfo can be equal. The nullness of each point must match on
        /// both sides: all null is equal, and otherwise the non-null pairs are compared. For
        /// example, a null start here against a set start there is false, even when the ends match.
        /// </summary>
        public bool equalsWith(IInterpolable other)
        {
            if(other is LineTransformInfo)
            {
                if(startPoint==null&&(other as LineTransformInfo)._getStart()==null&& endPoint == null && (other as LineTransformInfo)._getEnd() == null)
                {
                    return true;
                }
                else if(endPoint == null && (other as LineTransformInfo)._getEnd() == null)
                {
                    if (startPoint != null && (other as LineTransformInfo)._getStart() != null)
                    {
                        if (startPoint.equalsWith((other as LineTransformInfo)._getStart()))
                        {
                            return true;
                        }
                    }
                }
                else if (startPoint == null && (other as LineTransformInfo)._getStart() == null)
                {
                    if (endPoint != null && (other as LineTransformInfo)._getEnd() != null)
                    {
                        if (endPoint.equalsWith((other as LineTransformInfo)._getEnd()))
                        {
                            return true;
                        }
                    }
                }
                else if((startPoint != null && (other as LineTransformInfo)._getStart() != null)&& (endPoint != null && (other as LineTransformInfo)._getEnd() != null))
                {
                    if (startPoint.equalsWith((other as LineTransformInfo)._getStart())&&endPoint.equalsWith((other as LineTransformInfo)._getEnd()))
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        public IPoint _getStart()
        {
            return startPoint;
        }

        public IPoint _getEnd()
        {
            return endPoint;
        }

        public void _updateLocation(IPoint start, IPoint end)
        {
            startPoint = start;
            endPoint = end;
        }

        /// <summary>
        /// The new instance holds clones of this instance's points, so later changes to those point
        /// objects do not reach the copy.
        /// </summary>
        public IInterpolable clone()
        {
            var val = new LineTransformInfo();

            val.assign(this);
            return val;
        }
    }
}
