/*
 * Holds four float edge sizes (left, top, right and bottom) behind plain read-write properties
 * with no checks, so negative values are stored as given. Being a struct, it starts at all zeros
 * and is copied on assignment, so changing a copy leaves the original unchanged.
 */
namespace ActiveReports.Chart.Internal
{
    internal struct Margins
    {
        private float left;

        private float top;

        private float right;

        private float bottom;

        public float Left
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

        public float Top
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

        public float Right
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

        public float Bottom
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
