/*
 * Holds five numbers for a 2D transform (rotation, X and Y scale, X and Y skew) and lets them be
 * reset, copied, blended and compared. assign, lerp and equalsWith read the other object only
 * through the IRotatable getters, so any IRotatable implementation can serve as input. clone
 * builds a new instance and fills it through assign.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    
    internal class AffineTransform : IRotatable, IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
    {
        private double rotation = 0;
        private double scaleX = ChartDataLoader.GetDoubleValue(1);
        private double scaleY = ChartDataLoader.GetDoubleValue(1);
        private double skewX = 0;
        private double skewY = 0;
        
        public AffineTransform()
        {
        }
        
        /// <summary>
        /// Resets all five fields to the values used when a new instance is created, so a reused
        /// instance starts from the same default as a fresh one.
        /// </summary>
        public virtual void init()
        {
            rotation = ChartDataLoader.GetDoubleValue(0);
            scaleX = ChartDataLoader.GetDoubleValue(1);
            scaleY = ChartDataLoader.GetDoubleValue(1);
            skewX = ChartDataLoader.GetDoubleValue(0);
            skewY = ChartDataLoader.GetDoubleValue(0);
        }
        /// <summary>
        /// Precondition: source must implement IRotatable. Otherwise the as cast yields null and
        /// the first getter call throws NullReferenceException.
        /// </summary>
        public virtual void assign(IInterpolable source)
        {
             var other=source as IRotatable;
             rotation=other._getRotation();
             scaleX=other._getScaleX();
             scaleY=other._getScaleY();
             skewX=other._getSkewX();
             skewY=other._getSkewY();
        }
        
        /// <summary>
        /// Each field is blended separately through ChartHelpers.InterpolateLinear using fraction
        /// p. Both from and to must implement IRotatable, or the getter calls throw on null.
        /// </summary>
        public virtual void lerp(IInterpolable from, IInterpolable to, double p)
        {
            var a = from as IRotatable;
            var b = to as IRotatable;
            rotation=ChartHelpers.InterpolateLinear(new double?(a._getRotation()), new double?(b._getRotation()), p);
            scaleX=ChartHelpers.InterpolateLinear(new double?(a._getScaleX()), new double?(b._getScaleX()), p);
            scaleY=ChartHelpers.InterpolateLinear(new double?(a._getScaleY()), new double?(b._getScaleY()), p);
            skewX=ChartHelpers.InterpolateLinear(new double?(a._getSkewX()), new double?(b._getSkewX()), p);
            skewY=ChartHelpers.InterpolateLinear(new double?(a._getSkewY()), new double?(b._getSkewY()), p);
        }
        
        /// <summary>
        /// Uses exact double comparison, so values differing only by rounding count as unequal. A
        /// NaN field makes the result false even against itself. Any input that is not IRotatable
        /// returns false rather than throwing.
        /// </summary>
        public virtual bool equalsWith(IInterpolable value)
        {
            if(value is IRotatable) {
                IRotatable other=value as IRotatable;
                if(rotation!= other._getRotation()) {
                    return false;
                } else if(scaleX!= other._getScaleX()) {
                    return false;
                } else if(scaleY!= other._getScaleY()) {
                    return false;
                } else if(skewX!= other._getSkewX()) {
                    return false;
                } else if(skewY!= other._getSkewY()) {
                    return false;
                } else {
                    return true;
                }
            } else {
                return false;
            }
        }
        public double _getRotation()
        {
            return rotation;
        }
        
        public void _setRotation(double value)
        {
            rotation=value;
        }
        
        public double _getScaleX()
        {
            return scaleX;
        }
        
        public void _setScaleX(double value)
        {
            scaleX=value;
        }
        
        public double _getScaleY()
        {
            return scaleY;
        }
        
        public void _setScaleY(double value)
        {
            scaleY=value;
        }
        
        public double _getSkewX()
        {
            return skewX;
        }
        
        public double _getSkewY()
        {
            return skewY;
        }
        
        public virtual IInterpolable clone()
        {
            // The constructor's defaults are overwritten straight away, because assign copies all
            // five fields from this.
            AffineTransform copy= new AffineTransform();
            copy.assign(this);
            return copy;
        }
    }
}
