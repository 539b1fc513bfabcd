/*
 * Implements a date-time value axis scale whose tick spacing is measured in calendar units, with
 * every value held as milliseconds. The base, major and minor date modes and the tick number can
 * be set optionally, and each change marks the axis dirty. OnRefresh resolves the actual date
 * mode, then the major unit and mode, then the minor unit and mode, and then asks the calculator
 * for both tick lists. It retries with an automatically chosen unit whenever the calculator
 * returns null. The actual date mode found during refresh is shared state: alignment, range
 * recalculation and unit selection all read it later.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class DateTimeValueAxis : AxisScaleBase, IDateScale, IAxisScale2
    {
        /// <summary>
        /// Base date mode set through _setBaseDateMode. When it is null, OnRefresh takes a
        /// loader-supplied default as the actual date mode.
        /// </summary>
        private DateMode? _baseDateMode;
        /// <summary>
        /// Major date mode set through _setMajorDateMode. When it is null, OnRefresh picks the
        /// major mode itself.
        /// </summary>
        private DateMode? _actualMajorUnitDateMode;
        /// <summary>
        /// Minor date mode set through _setMinorDateMode. When it is null, the minor mode is
        /// derived from the resolved major unit and mode.
        /// </summary>
        private DateMode? _actualMinorUnitDateMode;
        /// <summary>
        /// Requested tick count. It is never left null: both the constructor and the setter fall
        /// back to the same loader default.
        /// </summary>
        private double? _tickNumber;
        /// <summary>
        /// Resolved date mode written at the start of OnRefresh. It drives value alignment, base
        /// value, range alignment and the lower bound for the major mode.
        /// </summary>
        private DateMode? _actualTickNumberDateMode;
        protected readonly IDateScaleCalculator calculator;
        /// <summary>
        /// Gets the value axis scale type
        /// </summary>
        public override ValueScaleType ScaleType
        {
            get
            {
                return ValueScaleType.DateTime;
            }
        }

        public DateMode? _getBaseDateMode()
        {
            return this._baseDateMode;
        }

        /// <summary>
        /// Marks the axis dirty only when the value really changes, so setting the same mode again
        /// costs no refresh.
        /// </summary>
        public void _setBaseDateMode(DateMode? value)
        {
            if (_baseDateMode != value)
            {
                _baseDateMode = value;
                OnBaseDateModeChanged();
            }
        }

        public DateMode? _getMajorDateMode()
        {
            return this._actualMajorUnitDateMode;
        }

        public void _setMajorDateMode(DateMode? value)
        {
            if (_actualMajorUnitDateMode != value)
            {
                _actualMajorUnitDateMode = value;
                OnMajorDateModeChanged();
            }
        }

        public DateMode? _getMinorDateMode()
        {
            return this._actualMinorUnitDateMode;
        }

        public void _setMinorDateMode(DateMode? value)
        {
            if (_actualMinorUnitDateMode != value)
            {
                _actualMinorUnitDateMode = value;
                OnMinorDateModeChanged();
            }
        }

        public DateTimeValueAxis(IDateScaleCalculator calculator, ITickValueBuilder scale)
            : base(scale)
        {
            this._baseDateMode = null;
            // Starts with the loader default. _calculateNiceDateUnit also uses this value as the
            // upper cap on ticks.
            this._tickNumber = new double?(ChartDataLoader.GetDoubleValue(87));
            this.calculator = calculator;
        }

        /// <summary>
        /// Handles base date unit changed event
        /// </summary>
        protected void OnBaseDateModeChanged()
        {
            this.MarkDirty();
        }

        /// <summary>
        /// Handles date unit changed event
        /// </summary>
        protected void OnMajorDateModeChanged()
        {
            this.MarkDirty();
        }

        /// <summary>
        /// Handles date unit changed event
        /// </summary>
        protected void OnMinorDateModeChanged()
        {
            this.MarkDirty();
        }

        /// <summary>
        /// Gets the tick number
        /// </summary>
        /// <returns>The value</returns>
        public override double? _getTickNumber()
        {
            return this._tickNumber;
        }

        /// <summary>
        /// Sets the tick number
        /// </summary>
        /// <param name="value">The value</param>
        public override void _setTickNumber(double? value)
        {
            if (this._tickNumber != value)
            {
                // Zero and negative counts throw. The check runs only when the value differs from
                // the current one.
                if (value.HasValue && value.Value <= 0.0)
                    throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(18), new object[] { value });
                this._tickNumber = value;
                // Null resets to the default instead of being stored, so _getTickNumber().Value in
                // _calculateNiceDateUnit never sees null.
                if (!this._tickNumber.HasValue)
                    this._tickNumber = new double?(ChartDataLoader.GetDoubleValue(87));
                this.MarkDirty();
            }
        }

        /// <summary>
        /// Gets the actual date mode
        /// </summary>
        /// <returns>The value</returns>
        protected DateMode? GetActualDateMode()
        {
            return this._actualTickNumberDateMode;
        }

        /// <summary>
        /// Sets the actual date mode
        /// </summary>
        /// <param name="value">The value</param>
        protected void SetActualDateMode(DateMode? value)
        {
            // Unlike the public setters, this does not call MarkDirty. It is written from inside
            // OnRefresh itself.
            if (this._actualTickNumberDateMode != value)
                this._actualTickNumberDateMode = value;
        }

        public override double _getActualValue(double value)
        {
            // Refreshes first so the actual date mode is current. The value is then truncated to
            // the start of its unit, e.g. a time partway through a day in Day mode becomes that
            // day's midnight.
            this._refresh();
            return this.AlignToDateMode(value, this.GetActualDateMode());
        }

        /// <summary>
        /// Gets the base value
        /// </summary>
        /// <returns>The value</returns>
        public double _getBaseValue()
        {
            this._refresh();
            // Gives one unit of the actual mode in milliseconds, e.g. Hour gives 3600000.
            return this._getDateValue(1.0, this.GetActualDateMode());
        }

        /// <summary>
        /// Gets the actual scale value by mode
        /// </summary>
        /// <param name="value">The value</param>
        protected double AlignToDateMode(double value, DateMode? dateMode)
        {
            // Splits the millisecond value into calendar parts, then rebuilds a date that keeps
            // only the parts down to the requested mode.
            ScriptDate date = new ScriptDate(new double?(value), null);
            if (dateMode.HasValue)
            {
                switch (dateMode.GetValueOrDefault())
                {
                    case DateMode.Year:
                        // Resets month and day to the start of the year, dropping everything below
                        // the year.
                        return new ScriptDate(date.getFullYear(), 0.0, 1.0, null).valueOf();
                    case DateMode.Month:
                        return new ScriptDate(date.getFullYear(), date.getMonth(), 1.0, null).valueOf();
                    case DateMode.Day:
                    // Week shares the Day case, so week values align to the start of the day and
                    // not to the start of a week.
                    case DateMode.Week:
                        return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate(), null).valueOf();
                    case DateMode.Hour:
                        return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate(), date.getHours(), null).valueOf();
                    case DateMode.Minute:
                        return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate(), date.getHours(), date.getMinutes(), null).valueOf();
                    case DateMode.Second:
                        return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate(), date.getHours(), date.getMinutes(), date.getSeconds(), null).valueOf();
                }
            }
            // A null mode, or a mode with no case above, returns the value unchanged.
            return value;
        }

        protected override void NormalizeDomain()
        {
            base.NormalizeDomain();
            // Runs after the base normalization, so the calculator works on the range the base
            // class has already adjusted.
            this.RecalculateMinMax();
        }

        protected virtual void RecalculateMinMax()
        {
            IScaleRange _minMax = this.calculator.calculateMinMax(new double?(this.RangeStart), new double?(this.RangeEnd));
            // Both ends are snapped down to the start of their actual-mode unit. The calculator's
            // MinValue and MaxValue must be non-null, since .Value is read directly.
            this.RangeEnd = this.AlignToDateMode(_minMax.MaxValue.Value, this.GetActualDateMode());
            this.RangeStart = this.AlignToDateMode(_minMax.MinValue.Value, this.GetActualDateMode());
        }

        protected override void Initialize()
        {
            // Widens or shifts the range so that it accounts for the origin, using the
            // calculator's result as is with no date alignment.
            IScaleRange _minMax = this.calculator.adjustMinMaxByOrigin(this.RangeStart, this.RangeEnd, this._getOrigin());
            this.RangeEnd = _minMax.MaxValue.Value;
            this.RangeStart = _minMax.MinValue.Value;
        }

        protected void UpdateValueRange()
        {
            // CurrentRange is rebuilt from the nice min and max. This is the last step of
            // OnRefresh, after both tick lists are set.
            this.CurrentRange = this.calculator.calculateValueRange(this.ComputeNiceMin(), this.ComputeNiceMax());
        }

        protected override void OnRefresh()
        {
            // The actual mode is resolved before base.OnRefresh, so anything the base refresh
            // calls, such as range alignment, sees this refresh's mode.
            if (this._getBaseDateMode().HasValue)
                this.SetActualDateMode(this._getBaseDateMode());
            else
                this.SetActualDateMode(new DateMode?((DateMode)ChartDataLoader.GetIntValue(21)));
            base.OnRefresh();
            DateMode? _value1 = this._getMajorDateMode();
            // An explicit major unit is given in whole units of the major mode. For example, 2.4
            // with Day mode rounds to 2 and gives 172800000 ms.
            if (!DoubleHelper.isNaN(this._getMajorUnit()))
            {
                _value1 = _value1.HasValue ? _value1 : this.GetActualDateMode();
                // The comparison follows DateMode declaration order. If the requested mode is
                // ordered below the actual mode, the mode is raised and the explicit unit is
                // ignored in favour of a computed nice unit.
                if (_value1 < this.GetActualDateMode())
                {
                    _value1 = this.GetActualDateMode();
                    this._setActualMajorUnit(this._calculateNiceDateUnit(this.RangeStart, this.RangeEnd, _value1));
                }
                else
                {
                    this._setActualMajorUnit(this._getDateValue(MathHelper.round(this._getMajorUnit()), _value1));
                }
            }
            else
            {
                if (_value1.HasValue)
                {
                    // With no explicit unit, a mode ordered below the actual mode is raised and
                    // set to exactly one unit. Otherwise the nice unit for the requested mode is
                    // used.
                    if (_value1 < this.GetActualDateMode())
                    {
                        _value1 = this.GetActualDateMode();
                        this._setActualMajorUnit(this._getDateValue(1.0, _value1));
                    }
                    else
                    {
                        this._setActualMajorUnit(this._calculateNiceDateUnit(this.RangeStart, this.RangeEnd, _value1));
                    }
                }
                else
                {
                    // With neither unit nor mode given, both are chosen from the range, and the
                    // chosen mode replaces the local value for the later steps.
                    List<object> _valueAndMode = this._calculateNiceDateUnitAndUnitMode(this.RangeStart, this.RangeEnd);
                    this._setActualMajorUnit((double)ArrayExtensions.Get(_valueAndMode, 0));
                    _value1 = (DateMode?)ArrayExtensions.Get(_valueAndMode, 1);
                }
            }
            DateMode? _value2 = this._getMinorDateMode();
            if (!DoubleHelper.isNaN(this._getMinorUnit()))
            {
                // An explicit minor unit with no minor mode is counted in actual-mode units.
                _value2 = _value2.HasValue ? _value2 : this.GetActualDateMode();
                this._setActualMinorUnit(this._getDateValue(MathHelper.round(this._getMinorUnit()), _value2));
            }
            else
            {
                // The minor unit and mode are derived from the major unit and mode already
                // resolved above, so the major branch must finish first.
                List<object> _valueAndMode = this._calculateDateMinorUnitAndUnitMode(this._getActualMajorUnit(), _value1);
                this._setActualMinorUnit((double)ArrayExtensions.Get(_valueAndMode, 0));
                _value2 = (DateMode?)ArrayExtensions.Get(_valueAndMode, 1);
            }
            // The major request passes an average of 1000. When the calculator returns null, the
            // unit and mode are recomputed automatically and the request is repeated without an
            // average.
            List<double> _majorTicks = this._calculateValueTicks(this.RangeStart, this.RangeEnd, this._getActualMajorUnit(), _value1, new double?(1000.0));
            if (_majorTicks == null)
            {
                List<object> _valueAndMode = this._calculateNiceDateUnitAndUnitMode(this.RangeStart, this.RangeEnd);
                this._setActualMajorUnit((double)ArrayExtensions.Get(_valueAndMode, 0));
                _value1 = (DateMode?)ArrayExtensions.Get(_valueAndMode, 1);
                _majorTicks = this._calculateValueTicks(this.RangeStart, this.RangeEnd, this._getActualMajorUnit(), _value1);
            }
            // Major ticks are replaced only when the list differs. Minor ticks below are always
            // set.
            if (!PolygonHelper.AreListsEqual(_majorTicks, this._getMajorTicks()))
                this._setMajorTicks(_majorTicks);
            // The minor ticks use the same null fallback as the major ones. The fallback
            // recomputes the minor unit from the current major unit, which may itself have been
            // replaced in the major fallback.
            List<double> _minorTicks = this._calculateValueTicks(this.RangeStart, this.RangeEnd, this._getActualMinorUnit(), _value2, new double?(ChartDataLoader.GetDoubleValue(88)));
            if (_minorTicks == null)
            {
                List<object> _valueAndMode = this._calculateDateMinorUnitAndUnitMode(this._getActualMajorUnit(), _value1);
                this._setActualMinorUnit((double)ArrayExtensions.Get(_valueAndMode, 0));
                _value2 = (DateMode?)ArrayExtensions.Get(_valueAndMode, 1);
                _minorTicks = this._calculateValueTicks(this.RangeStart, this.RangeEnd, this._getActualMinorUnit(), _value2);
            }
            this._setMinorTicks(_minorTicks);
            this.UpdateValueRange();
        }

        private List<object> _calculateNiceDateUnitAndUnitMode(
          double min,
          double max)
        {
            double num1;
            DateMode? _nullable;
            // A base mode fixes the mode and only the unit count is computed. Otherwise the unit
            // is chosen first and its mode is then derived from it.
            if (this._getBaseDateMode().HasValue)
            {
                _nullable = this._getBaseDateMode();
                num1 = this._calculateNiceDateUnit(min, max, _nullable);
            }
            else
            {
                num1 = this._calculateNiceDateUnit(min, max);
                _nullable = this._calculateDateUnitMode(num1, min);
                // A derived mode ordered below the actual mode is raised to that mode, and the
                // unit becomes exactly one unit of it.
                if (_nullable < this.GetActualDateMode())
                {
                    _nullable = this.GetActualDateMode();
                    num1 = this._getDateValue(1.0, _nullable);
                }
            }
            return new List<object>() { (object)num1, (object)_nullable };
        }

        private List<object> _calculateDateMinorUnitAndUnitMode(
          double majorValueUnit,
          DateMode? majorDateUnitMode)
        {
            DateMode? _nullable = majorDateUnitMode;
            double unit = this._getDateValue(1.0, _nullable);
            // Counts how many whole mode units make up the major unit. For example, a 6-day major
            // unit in Day mode gives a count of 6.
            double count = majorValueUnit / unit;
            double num;
            // If the count is a whole multiple of the loader divisor, the minor unit stays whole
            // mode units, e.g. 6 divided by the divisor in days. Otherwise the major milliseconds
            // are divided directly. The mode passed in is returned unchanged.
            if (MathHelpers._isInteger(count) && count % ChartDataLoader.GetDoubleValue(16) == 0.0)
                num = this._getDateValue(count / ChartDataLoader.GetDoubleValue(16), _nullable);
            else
                num = majorValueUnit / ChartDataLoader.GetDoubleValue(16);
            return new List<object>() { (object)num, (object)_nullable };
        }

        private double _calculateNiceDateUnit(
          double min,
          double max,
          DateMode? mode = null)
        {
            if (mode.HasValue)
            {
                // Scales the range span by loader factors and measures it in units of the given
                // mode, giving the raw number of ticks.
                ChartTimeSpan date = new ChartTimeSpan(ChartDataLoader.GetDoubleValue(70) * (max - min) * ChartDataLoader.GetDoubleValue(83));
                double dateUnit2 = this._getDateValue(1.0, mode);
                double ticks = date.Ticks / ChartDataLoader.GetDoubleValue(76) / dateUnit2;
                // If the raw tick count exceeds the cap, the unit grows to the rounded-up ratio of
                // the count to the cap, in whole mode units. Otherwise a single mode unit is
                // returned.
                if (ticks > ChartDataLoader.GetDoubleValue(87))
                    return this._getDateValue(MathHelper.ceil(ticks / ChartDataLoader.GetDoubleValue(87)), mode);
                return dateUnit2;
            }
            double? tickNumber = this._getTickNumber();
            double num = tickNumber.Value;
            // The requested tick count is capped at the same loader value used as the default.
            if (num > ChartDataLoader.GetDoubleValue(87))
                num = ChartDataLoader.GetDoubleValue(87);
            // The span per tick is rounded to a nice time span, influenced by the major date mode,
            // and converted back to milliseconds.
            return TimeTickCalculator.NiceTimeSpan(new ChartTimeSpan(ChartDataLoader.GetDoubleValue(70) * (max - min) / num * ChartDataLoader.GetDoubleValue(83)), this._getMajorDateMode()).TotalSeconds * 1000.0;
        }

        /// <summary>
        /// Gets the date value of created mode
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="mode">The mode</param>
        /// <returns>The date value of created mode</returns>
        private double _getDateValue(double value, DateMode? mode)
        {
            if (mode.HasValue)
            {
                switch (mode.GetValueOrDefault())
                {
                    case DateMode.Year:
                        // Uses fixed lengths, not calendar lengths: a year is 365 days and a month
                        // is 30 days, so the results are approximate for real months and leap
                        // years.
                        return value * 31536000000.0;
                    case DateMode.Month:
                        return value * 2592000000.0;
                    case DateMode.Week:
                        return value * 604800000.0;
                    case DateMode.Day:
                        return value * 86400000.0;
                    case DateMode.Hour:
                        return value * 3600000.0;
                    case DateMode.Minute:
                        return value * 60000.0;
                    case DateMode.Second:
                        return value * 1000.0;
                }
            }
            // A null mode returns the value unchanged, treating it as already in milliseconds.
            return value;
        }

        /// <summary>
        /// Gets the tick and min and max tick
        /// </summary>
        /// <param name="min">The minimum value</param>
        /// <param name="max">The maximum value</param>
        /// <param name="unit">The tick unit</param>
        /// <param name="tickMode">The tick mode</param>
        /// <param name="average">The average tick count</param>
        /// <returns>The tick and min and max tick</returns>
        private List<double> _calculateValueTicks(
          double min,
          double max,
          double unit,
          DateMode? tickMode,
          double? average = null)
        {
            // Tick generation is delegated to the calculator. Callers in OnRefresh treat a null
            // result as a signal to pick another unit and retry.
            return this.calculator.calculateTicks(min, max, unit, tickMode, average);
        }
    }
}
