/*
 * Holds an optional lower and upper bound as an IScaleRange, where either bound may be null; the
 * constructor stores both through the public properties.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisMinMax : IScaleRange
    {
        private double? minValue;
        private double? maxValue;

        public AxisMinMax(double? min, double? max)
        {
            this.MinValue = min;
            this.MaxValue = max;
        }

        public double? MinValue
        {
            get
            {
                return this.minValue;
            }
            set
            {
                this.minValue = value;
            }
        }

        public double? MaxValue
        {
            get
            {
                return this.maxValue;
            }
            set
            {
                this.maxValue = value;
            }
        }

        /// <summary>
        /// _min and _max are aliases that read and write the same backing fields as MinValue and
        /// MaxValue, so the two names always agree.
        /// </summary>
        public double? _min { get => this.MinValue; set => this.MinValue = value; }

        public double? _max { get => this.MaxValue; set => this.MaxValue = value; }
    }
}
