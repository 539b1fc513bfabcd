/*
 * A linear numeric axis scale keeps a value range, lets the label calculator widen it, and derives
 * major ticks, minor ticks, labels and data ticks from it. NormalizeDomain reads the domain ends,
 * falling back to loader constants when both are missing, and then widens them; Initialize then
 * shifts the range around the origin. On refresh, OnRefresh settles the actual major and minor
 * units, then GenerateTicks builds the tick lists from RangeStart and RangeEnd, and
 * UpdateValueRange sets CurrentRange. ticks() and _dataTicks() refresh before returning their
 * lists.
 */
using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LinearValueScale : AxisScaleBase, IDataTickScale, IAxisScale2
    {
        /// <summary>
        /// Called with this scale whenever SetDataTicks replaces the data tick list; it may be
        /// null, in which case changes go unreported.
        /// </summary>
        private readonly AxisUpdateCallback  updateCallback;

        /// <summary>
        /// Label values from the calculator; null until RebuildTicks first runs with two valid
        /// bounds, and replaced only when a new list differs.
        /// </summary>
        private List<double>  tickValues;

        /// <summary>
        /// Starts as an empty list from the constructor, so _dataTicks never returns null.
        /// </summary>
        private List<double>  dataTicks;

        protected readonly ILabelScaleCalculator  calculator;

        public override GrapeCity.DataVisualization.Options.ValueScaleType ScaleType
        {
            get
            {return ((GrapeCity.DataVisualization.Options.ValueScaleType)ChartDataLoader.GetIntValue(0));
            }
        }

        public override Nullable<double> _getTickNumber()
        {
            return new Nullable<double>(MathHelper.floor(new Nullable<double>(RangeEnd)) + ChartDataLoader.GetDoubleValue(1));
        }

        /// <summary>
        /// The argument is not stored; _getTickNumber always derives the value from RangeEnd.
        /// </summary>
        public override void _setTickNumber(Nullable<double>  a)
        {
        }

        protected override void NormalizeDomain()
        {
            base.NormalizeDomain();
            List<Nullable<double>>  f = _getDomain();
            Nullable<double>  a = ArrayExtensions.Get(f, ChartDataLoader.GetIntValue(0));
            Nullable<double>  b = ArrayExtensions.Get(f, ChartDataLoader.GetIntValue(1));
            // The fallback applies only when both ends are NaN or both are null.
            if (DoubleHelper.isNaN(a) && DoubleHelper.isNaN(b) || a.HasValue == false && b.HasValue == false)
            {
                a = new Nullable<double>(ChartDataLoader.GetDoubleValue(64));
                b = new Nullable<double>(ChartDataLoader.GetDoubleValue(29));
            }
            RangeStart = (double)a;
            RangeEnd = (double)b;
            // Must run after the raw ends are stored, because CalculateMinMax reads RangeStart and
            // RangeEnd.
            CalculateMinMax();
        }

        public LinearValueScale(ILabelScaleCalculator a, ITickValueBuilder b, AxisUpdateCallback c) : base(b)
        {
            dataTicks = new List<double>();
            updateCallback = c;
            calculator = a;
        }

        protected virtual void CalculateMinMax()
        {
            IScaleRange a = calculator.calculateMinMax(new Nullable<double>(RangeStart), new Nullable<double>(RangeEnd));
            RangeStart = (double)a.MinValue;
            RangeEnd = (double)a.MaxValue;
        }

        protected override void Initialize()
        {
            IScaleRange a = calculator.adjustMinMaxByOrigin(RangeStart, RangeEnd, _getOrigin());
            RangeStart = (double)a.MinValue;
            RangeEnd = (double)a.MaxValue;
        }

        protected void UpdateValueRange()
        {
            CurrentRange = calculator.calculateValueRange(ComputeNiceMin(), ComputeNiceMax());
        }

        public override List<double> ticks()
        {
            _refresh();
            return tickValues;
        }

        public List<double> _dataTicks()
        {
            _refresh();
            return dataTicks;
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
            // A NaN major unit means none was set, so one is derived from the current range.
            if (DoubleHelper.isNaN(_getMajorUnit()))
            {
                double a = calculator.calculateMajorUnit(RangeStart, RangeEnd);
                _setActualMajorUnit(a);
            }
            else
            {
                _setActualMajorUnit(_getMajorUnit());
            }
            if (DoubleHelper.isNaN(_getMinorUnit()))
            {
                // With no minor unit set, it is the actual major unit scaled by a loader constant,
                // so the major unit must be settled first.
                _setActualMinorUnit(_getActualMajorUnit() * ChartDataLoader.GetDoubleValue(29));
            }
            else
            {
                _setActualMinorUnit(_getMinorUnit());
            }
            // Runs after both units are set, because RebuildTicks reads the actual major and minor
            // units.
            GenerateTicks();
            UpdateValueRange();
        }

        protected virtual void GenerateTicks()
        {
            double a = RangeStart;
            double b = RangeEnd;
            RebuildTicks(new Nullable<double>(a), new Nullable<double>(b));
            UpdateMajorTicks(new Nullable<double>(a), new Nullable<double>(b));
        }

        protected void UpdateMajorTicks(Nullable<double>  a, Nullable<double>  b)
        {
            if (a.HasValue && b.HasValue && DoubleHelper.isNaN(a) == false && DoubleHelper.isNaN(b) == false)
            {
                // Data ticks run from the rounded start to the floored end with a fixed loader
                // step rather than the actual major unit; a list equal in count and content
                // returns early, so the callback fires only on a real change.
                List<double>  c = calculator.generateMajorTicks(MathHelper.round(a), MathHelper.floor(b), ChartDataLoader.GetDoubleValue(1));
                if (dataTicks.Count == c.Count)
                {
                    if (NullableNumberEqualityComparer._numberArrayEqualityComparer._equalsWith(dataTicks, c))
                    {
                        return;
                    }
                }
                SetDataTicks(c);
            }
            else
            {
                // A null or NaN bound clears the list without calling the callback.
                dataTicks = new List<double>();
            }
        }

        private void SetDataTicks(List<double>  a)
        {
            dataTicks = a;
            if (updateCallback != null)
            {
                updateCallback(this);
            }
        }

        protected void RebuildTicks(Nullable<double>  a, Nullable<double>  b)
        {
            if (a.HasValue && b.HasValue && DoubleHelper.isNaN(a) == false && DoubleHelper.isNaN(b) == false)
            {
                List<double>  e = default(List<double> );
                {
                    List<double>  c = calculator.generateMajorTicks(MathHelper.round(a), MathHelper.floor(b), _getActualMajorUnit());
                    // The major tick list is replaced only when the values differ.
                    if (!PolygonHelper.AreListsEqual(c, _getMajorTicks()))
                    {
                        _setMajorTicks(c);
                    }

                    List<double>  d = calculator.generateMinorTicks(ComputeNiceMin(), ComputeNiceMax(), _getActualMajorUnit(), _getActualMinorUnit());
                    e = calculator.generateLabels((double)a, (double)b, _getActualMajorUnit());
                    _setMinorTicks(d);
                }
                bool n;
                // Labels are compared with the previous ones; only on a change are tickValues
                // replaced and majorTickModels emptied, so unchanged labels keep their existing
                // tick models.
                if (PolygonHelper.AreListsEqual(e, tickValues))
                {
                    n = false;
                }
                else
                {
                    n = true;
                }
                if (n)
                {
                    tickValues = e;
                    majorTickModels = new List<ITickValue>();
                }
            }
        }
    }
}
