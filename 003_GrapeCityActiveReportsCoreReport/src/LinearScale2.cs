using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Represents a linear scale that generates axis ticks.
    /// </summary>
    internal class LinearScale2
    {
        /// <summary>
        /// Specifies the threshold from which the step is multiplied by ten.
        /// </summary>
        private static readonly double DEFAULT_AXIS_SCALE_VALUE;
        /// <summary>
        /// Specifies the threshold from which the step is multiplied by five.
        /// </summary>
        private static readonly double DEFAULT_AXIS_SCALE_VALUE_SQUARED;
        /// <summary>
        /// Specifies the threshold from which the step is multiplied by two.
        /// </summary>
        private static readonly double DEFAULT_AXIS_SCALE_VALUE_CUBIC;
        /// <summary>
        /// Specifies the start of the <see cref="LinearScale2" /> range.
        /// </summary>
        private readonly double _start;
        /// <summary>
        /// Specifies the end of the <see cref="LinearScale2" /> range.
        /// </summary>
        private readonly double _end;
        /// <summary>
        /// Specifies the interval wchich has <see cref="LinearScale2" /> range.
        /// </summary>
        private readonly double _interval;

        /// <summary>
        /// Specifies the step.
        /// </summary>
        private double? _unit;

        /// <summary>
        /// Specifies the ticks.
        /// </summary>
        private List<double> _ticks_obsolete;

        /// <summary>
        /// Returns the step.
        /// </summary>
        /// <returns>The unit value.</returns>
        public double? _getUnit()
        {
            return _unit;
        }

        /// <summary>
        /// Sets the step.
        /// </summary>
        /// <param name="unit">The unit value</param>
        public void _setUnit(double? unit)
        {
            _unit = unit;
        }

        /// <summary>
        /// Returns the ticks.
        /// </summary>
        /// <returns>The result list of ticks.</returns>
        public List<double> _ticks()
        {
            if (_ticks_obsolete == null)
            {
                _ticks_obsolete = GenerateTicks(GetMinimum(), GetMaximum());
            }
            return _ticks_obsolete;
        }

        /// <summary>
        /// Returns the StartValue.
        /// </summary>
        /// <returns>The start value.</returns>
        protected double GetMinimum()
        {
            return _start;
        }

        /// <summary>
        /// Returns the EndValue.
        /// </summary>
        /// <returns>The end value.</returns>
        protected double GetMaximum()
        {
            return _end;
        }

        /// <summary>
        /// Returns the IntervalValue.
        /// </summary>
        /// <returns>The interval value.</returns>
        protected double GetInterval()
        {
            return _interval;
        }

        static LinearScale2()
        {
            DEFAULT_AXIS_SCALE_VALUE = Math.Sqrt(50.0);
            DEFAULT_AXIS_SCALE_VALUE_SQUARED = Math.Sqrt(10.0);
            DEFAULT_AXIS_SCALE_VALUE_CUBIC = Math.Sqrt(2.0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearScale2" /> class.
        /// </summary>
        /// <param name="start">Specifies the range start.</param>
        /// <param name="end">Specifies the range end.</param>
        /// <param name="interval">Specifies the interval.</param>
        public LinearScale2(double start, double end, double interval)
        {
            if (end < start)
            {
                throw new ChartFormatException(ErrorCode.INVALID_VALUE, end, start);
            }
            if (interval <= 0.0)
            {
                throw new ChartFormatException(ErrorCode.INVALID_SCALE_INTERVAL, interval);
            }
            _start = start;
            _end = end;
            _interval = interval;
        }

        private double _round(double x)
        {
            if (x == 0.0)
            {
                return 0.0;
            }
            int num = 0;
            while (0.0 < x && x < 1.0)
            {
                x *= 10.0;
                num++;
            }
            return num;
        }

        /// <summary>
        /// Method to get the ticks.
        /// </summary>
        /// <param name="start">Specifies the start value.</param>
        /// <param name="end">Specifies the end value.</param>
        /// <returns>The result list of ticks.</returns>
        protected List<double> GenerateTicks(double start, double end)
        {
            List<double> list = new List<double>();
            if (start == end)
            {
                list.Add(start);
            }
            else
            {
                double? num4 = _getUnit();
                if (!num4.HasValue)
                {
                    num4 = _calcUnit(start, end, GetInterval());
                }
                double x = _round(num4.Value);
                num4 = _toFixedPoint(num4.Value, x);
                double num = Math.Floor(start / num4.Value) * num4.Value;
                double num2 = Math.Ceiling(end / num4.Value) * num4.Value;
                double num3 = _toFixedPoint(num, x);
                while (num3 <= _toFixedPoint(num2, x))
                {
                    list.Add(num3);
                    num3 = _toFixedPoint(num3 + num4.Value, x);
                }
            }
            return list;
        }

        private double _toFixedPoint(double v, double precision)
        {
            return DoubleHelper.parseFloat(ValueFormatter2.toFixed(v, new double?(precision)));
        }

        /// <summary>
        /// Method to calculate the interval.
        /// </summary>
        /// <param name="start">Specifies the start value.</param>
        /// <param name="end">Specifies the end value.</param>
        /// <param name="interval">Specifies the desired interval.</param>
        /// <returns>The calculated interval as double value.</returns>
        private double _calcUnit(double start, double end, double interval)
        {
            if (end < start)
            {
                throw new ChartFormatException(ErrorCode.INVALID_VALUE, end, start);
            }
            if (interval <= 0.0)
            {
                throw new ChartFormatException(ErrorCode.INVALID_SCALE_INTERVAL, interval);
            }
            double num = (end - start) / interval;
            double num2 = Math.Pow(10.0, Math.Floor(Math.Log(num) / Math.Log(10.0)));
            double num3 = num / num2;
            if (num3 >= DEFAULT_AXIS_SCALE_VALUE)
            {
                num2 *= 10.0;
            }
            else if (num3 >= DEFAULT_AXIS_SCALE_VALUE_SQUARED)
            {
                num2 *= 5.0;
            }
            else if (num3 >= DEFAULT_AXIS_SCALE_VALUE_CUBIC)
            {
                num2 *= 2.0;
            }
            return num2;
        }
    }
}
