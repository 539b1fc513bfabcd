/*
 * One tick of a color bar legend, holding its value, label text and orientation, plus geometry
 * that a layout assigns: distance along the bar, tick line ends and label points. _measure must
 * run before _sumSide or _maxSide, because both read the measured label size. The layout must set
 * the points before _renderTick and _renderLabel draw.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendTick
    {
        private readonly string __labelText;

        private readonly bool __isVertical;

        /// <summary>
        /// Offset of this tick from the first tick along the bar, which starts at zero and is
        /// filled in by ColorBarLayout._init.
        /// </summary>
        private double actualDistanceField;

        public double actualDistance
        {
            get
            {
                return this.actualDistanceField;
            }
            set
            {
                this.actualDistanceField = value;
            }
        }

        private IPoint startField;

        public IPoint start
        {
            get
            {
                return this.startField;
            }
            set
            {
                this.startField = value;
            }
        }

        private IPoint endField;

        public IPoint end
        {
            get
            {
                return this.endField;
            }
            set
            {
                this.endField = value;
            }
        }

        /// <summary>
        /// Point from which the label text is drawn; the layout sets it together with labelCenter.
        /// </summary>
        private IPoint labelLeftBottomField;

        public IPoint labelLeftBottom
        {
            get
            {
                return this.labelLeftBottomField;
            }
            set
            {
                this.labelLeftBottomField = value;
            }
        }

        private IPoint labelCenterField;

        public IPoint labelCenter
        {
            get
            {
                return this.labelCenterField;
            }
            set
            {
                this.labelCenterField = value;
            }
        }

        private double valueField;

        public double value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        private ISize sizeField;

        public ISize size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }

        public LegendTick(double value, string labelText, bool isVertical)
        {
            this.actualDistance = default(double);
            this.value = value;
            this.__labelText = labelText;
            this.__isVertical = isVertical;
        }

        public void _measure(IRenderSurface context)
        {
            // Stores the label's size as a single line of text, and size stays null until this
            // runs.
            this.size = context.measureSingleLineString(this.__labelText);
        }

        /// <summary>
        /// Gives the label's extent in the direction ticks are spaced: width when __isVertical is
        /// set, height otherwise. ColorBarLayout uses it for pair spacing and end margins.
        /// </summary>
        public double _sumSide()
        {
            if (!this.__isVertical)
            {
                return this.size.height;
            }
            return this.size.width;
        }

        /// <summary>
        /// Gives the extent across the spacing direction, the opposite side to _sumSide, and the
        /// layout keeps the largest one to size the label band.
        /// </summary>
        public double _maxSide()
        {
            if (this.__isVertical)
            {
                return this.size.height;
            }
            return this.size.width;
        }

        public void _renderTick(IRenderSurface context)
        {
            context.drawLine(this.start.X, this.start.Y, this.end.X, this.end.Y, null, null);
        }

        public void _renderLabel(IRenderSurface context)
        {
            // The rotation matrix is built around labelCenter with a default angle argument, and
            // the text is drawn with its left-bottom corner at labelLeftBottom.
            var m = PointTransforms._buildRotateMatrix(default, this.labelCenter);
            context.drawSingleLineString(this.__labelText, this.labelLeftBottom.X, this.labelLeftBottom.Y, null, m);
        }
    }
}
