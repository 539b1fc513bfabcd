/*
 * Holds the settings for a pair of lines: a primary and a secondary Line, an offset, a thickness
 * and a visibility flag. All of them are plain read-write properties with no validation or change
 * notification. Both lines start as new Line objects, the thickness starts at 2 and the lines
 * start hidden.
 */
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
    internal sealed class LineSettings
    {
        private Line primaryLine = new Line();

        private Line secondaryLine = new Line();

        private double offset;

        private float thickness = 2f;

        private bool visible;

        public Line PrimaryLine
        {
            get
            {
                return primaryLine;
            }
            // The setter stores whatever it is given, including null, in place of the default
            // Line.
            set
            {
                primaryLine = value;
            }
        }

        public Line SecondaryLine
        {
            get
            {
                return secondaryLine;
            }
            set
            {
                secondaryLine = value;
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public double Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }

        public float Thickness
        {
            get
            {
                return thickness;
            }
            set
            {
                thickness = value;
            }
        }
    }
}
