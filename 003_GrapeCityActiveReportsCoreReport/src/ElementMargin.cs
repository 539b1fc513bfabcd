/*
 * Holds four margin values. Each can be read through an IBounds getter method or through a
 * settable property. The getters read the properties, so a change made through a property shows up
 * in the getter results.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ElementMargin : IBounds
    {
        private double left;

        private double right;

        private double top;

        private double bottom;

        /// <summary>
        /// The arguments come in the order left, top, right, bottom, and callers must pass them in
        /// that order. For example, new ElementMargin(1, 2, 3, 4) gives _getTop() = 2 and
        /// _getRight() = 3.
        /// </summary>
        public ElementMargin(double leftValue, double topValue, double rightValue, double bottomValue)
        {
            Left = leftValue;
            Top = topValue;
            _right = rightValue;
            _bottom = bottomValue;
        }

        public double _getLeft()
        {
            return Left;
        }

        public double _getTop()
        {
            return Top;
        }

        public double _getRight()
        {
            return _right;
        }

        public double _getBottom()
        {
            return _bottom;
        }

        public double Left
        {
            get
            {
                return left;
            }
            set
            {
                left = value;
            }
        }

        public double _right
        {
            get
            {
                return right;
            }
            set
            {
                right = value;
            }
        }

        public double Top
        {
            get
            {
                return top;
            }
            set
            {
                top = value;
            }
        }

        public double _bottom
        {
            get
            {
                return bottom;
            }
            set
            {
                bottom = value;
            }
        }
    }
}
