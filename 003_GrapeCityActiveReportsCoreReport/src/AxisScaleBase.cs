/*
 * Maps data values onto an axis span by combining a data domain with a target range, each widened
 * by a two-entry padding list. Refresh reads the range endpoints, swapping them when the axis is
 * reversed, then normalizes the domain into RangeStart and RangeEnd, and finally lets the
 * subclass's Initialize run. ComputeStart and ComputeEnd shrink the range inward by the range
 * padding, and value() then interpolates linearly between them over CurrentRange. Changing either
 * padding list marks the scale dirty, and value() and _valueRange() call _refresh before reading
 * any state.
 */
using GrapeCity.DataVisualization.Chart;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// 普通坐标轴的抽象基类。
    /// </summary>
    internal abstract class AxisScaleBase : ScaleAxisBase, IPaddedScale, IAxisScale2
    {
        /// <summary>
        /// 定义域的空白，由前空白和后空白组成，单位分别是数据源中的值。
        /// </summary>
        private List<double> domainPadding = new List<double>() { 0, 0 };

        /// <summary>
        /// 值域的空白，由前空白和后空白组成，单位分别是值域所占的百分比。
        /// </summary>
        private List<double> rangePadding =  new List<double>() { 0, 0 };

        /// <summary>
        /// 值域的起点。
        /// </summary>
        private double rangeFrom;

        /// <summary>
        /// 值域的终点。
        /// </summary>
        private double rangeTo;

        /// <summary>
        /// 坐标轴显示范围中的最小值。
        /// </summary>
        protected double RangeStart;

        /// <summary>
        /// 坐标轴显示范围中的最大值。
        /// </summary>
        protected double RangeEnd;

        /// <summary>
        /// 坐标轴值域范围。
        /// </summary>
        protected IScaleRange CurrentRange;
        /// <summary>
        /// 坐标轴的实现构造器。
        /// </summary>
        /// <param name="axis">坐标轴。</param>
        public AxisScaleBase(ITickValueBuilder axis)
            : base(axis)
        {
            // All five bounds start from the same loader value, so the domain and range are
            // degenerate until a refresh or a range assignment replaces them.
            this.RangeStart = ChartDataLoader.GetDoubleValue(2);
            this.RangeEnd = ChartDataLoader.GetDoubleValue(2);
            this.rangeFrom = ChartDataLoader.GetDoubleValue(2);
            this.rangeTo = ChartDataLoader.GetDoubleValue(2);
            this.CurrentRange = new AxisMinMax(ChartDataLoader.GetDoubleValue(2), ChartDataLoader.GetDoubleValue(2));
        }
        /// <summary>
        /// 获取 <see cref="domainPadding"/>。
        /// </summary>
        /// <returns>定义域的空白。</returns>
        public List<double> _getDomainPadding()
        {
            // Callers get the result of slice rather than the stored list itself.
            return ArrayExtensions.slice<double>(this.domainPadding);
        }

        /// <summary>
        /// 设置 <see cref="domainPadding"/>。
        /// </summary>
        /// <param name="value">定义域的空白。</param>
        public void _setDomainPadding(List<double> value)
        {
            if (value.Count == 2)
            {
                // The caller's list is stored by reference, so later edits to it change the
                // padding without passing through this check or MarkDirty.
                this.domainPadding = value;
                this.NotifyDomainChanged();
            }
            else
            {
                // Any count other than two is rejected, because the compute methods index entries
                // 0 and 1 without bounds checks.
                ErrorCode errorCode = ErrorCode.ArgumentCount;
                object[] args = new object[] { value };
                throw new ChartFormatException(errorCode, args);
            }
        }

        /// <summary>
        /// 获取 <see cref="rangePadding"/>。
        /// </summary>
        /// <returns>值域的空白。</returns>
        public List<double> _getRangePadding()
        {
            return ArrayExtensions.slice<double>(this.rangePadding);
        }

        /// <summary>
        /// 设置 <see cref="rangePadding"/>。
        /// </summary>
        /// <param name="value">值域的空白。</param>
        public void _setRangePadding(List<double> value)
        {
            if (value.Count == 2)
            {
                this.rangePadding = value;
                this.NotifyRangeChanged();
            }
            else
            {
                ErrorCode errorCode = ErrorCode.ArgumentCount;
                object[] args = new object[] { value };
                throw new ChartFormatException(errorCode, args);
            }
        }

        /// <summary>
        /// 更新定义域空白后的回调。
        /// </summary>
        protected void NotifyDomainChanged()
        {
            this.MarkDirty();
        }

        /// <summary>
        /// 更新值域空白后的回调。
        /// </summary>
        protected void NotifyRangeChanged()
        {
            this.MarkDirty();
        }

        /// <summary>
        /// 获取最小值的实现。
        /// </summary>
        /// <returns>最小值。</returns>
        protected override double ComputeMin()
        {
            return this.RangeStart;
        }

        /// <summary>
        /// 获取最大值的实现。
        /// </summary>
        /// <returns>最大值。</returns>
        protected override double ComputeMax()
        {
            return this.RangeEnd;
        }

        /// <summary>
        /// 获取加上空白后的最小值的实现。
        /// </summary>
        /// <returns>值域最小值。</returns>
        protected override double ComputeNiceMin()
        {
            // Domain padding is in data units. With RangeStart 0 and padding [5, 5], the nice
            // bounds are -5 and RangeEnd + 5.
            return this.RangeStart - this.domainPadding[0];
        }

        /// <summary>
        /// 获取加上空白后的最大值的实现。
        /// </summary>
        /// <returns>值域最大值。</returns>
        protected override double ComputeNiceMax()
        {
            return this.RangeEnd + this.domainPadding[1];
        }

        /// <summary>
        /// 设置值域范围。
        /// </summary>
        /// <param name="range">值域范围。</param>
        public override void _internalSetRange(List<double> range)
        {
            base._internalSetRange(range);
            // The endpoints are reloaded right after the base stores the range, so ComputeStart
            // and ComputeEnd see it without waiting for a refresh.
            LoadRangeLimits(); // 更新值域的起点和终点
        }

        /// <summary>
        /// 计算值域起点的实现。
        /// </summary>
        /// <returns>加上空白后的值域起点。</returns>
        protected override double ComputeStart()
        {
            // The sign pushes the start toward rangeTo, so the padding moves inward even when a
            // reversed axis has rangeFrom greater than rangeTo.
            var num = this.rangeFrom > this.rangeTo ? -1.0 : 1.0;
            var num1 = Math.Abs(this.rangeFrom - this.rangeTo);
            var num2 = this.rangePadding[0];
            var num3 = this.rangePadding[1];
            var num4 = this.domainPadding[0];
            var num5 = num2 + num3;
            // When the paddings together exceed the span, they split it in proportion. For range
            // 0..10 with padding [10, 10], num6 is 0.5 and the start is 5.
            if (num5 > 0.0 && num5 > num1)
            {
                var num6 = num2 / num5;
                return this.rangeFrom + num * num6 * num1;
            }
            if (num4 != 0.0)
            {
                var num7 = this.RangeEnd - this.RangeStart;
                // The front padding is reduced by the screen length that the domain padding
                // already takes up. For range 0..100, rangePadding [10, 10], domainPadding[0] 5
                // and domain 0..50: 10 - 80*5/50 gives 2, so the start is 2.
                var num8 = num2 - (num1 - num5) * num4 / num7;
                if (num8 > 0.0)
                {
                    return this.rangeFrom + num * num8;
                }
                // If the domain padding already covers the requested range padding, no extra
                // offset is added.
                return this.rangeFrom;
            }
            // With no domain padding, the front padding is applied directly. Range 0..100 with
            // padding [10, 10] gives 10.
            return this.rangeFrom + num * num2;
        }

        /// <summary>
        /// 计算值域终点的实现。
        /// </summary>
        /// <returns>加上空白后的值域终点。</returns>
        protected override double ComputeEnd()
        {
            // The sign is the opposite of ComputeStart's, which pulls rangeTo back toward
            // rangeFrom. Range 0..100 with rear padding 10 gives an end of 90.
            var num = this.rangeFrom > this.rangeTo ? 1.0 : -1.0;
            var num1 = Math.Abs(this.rangeFrom - this.rangeTo);
            var num2 = this.rangePadding[0];
            var num3 = this.rangePadding[1];
            var num4 = this.domainPadding[1];
            var num5 = num2 + num3;
            if (num5 > 0.0 && num5 > num1)
            {
                // The rear padding's share of the combined padding picks the end point inside the
                // collapsed span.
                var num6 = num3 / num5;
                return this.rangeTo + num * num6 * num1;
            }
            if (num4 != 0.0)
            {
                var num7 = this.RangeEnd - this.RangeStart;
                var num8 = num3 - (num1 - num5) * num4 / num7;
                if (num8 > 0.0)
                {
                    return this.rangeTo + num * num8;
                }
                return this.rangeTo;
            }
            return this.rangeTo + num * num3;
        }

        /// <summary>
        /// 获取值域范围。
        /// </summary>
        /// <returns>值域范围。</returns>
        public override IScaleRange _valueRange()
        {
            // The refresh runs first so that a subclass's Initialize has a chance to update
            // CurrentRange before it is returned.
            this._refresh();
            return this.CurrentRange;
        }

        /// <summary>
        /// 数据值转换为坐标轴上的值的实现。
        /// </summary>
        /// <param name="value">数据值。</param>
        /// <returns>坐标轴上的值。</returns>
        public override double? value(double? value)
        {
            // Null and NaN pass through as null rather than being mapped.
            if (value == null || double.IsNaN(value.Value))
                return null;
            this._refresh();
            var max = this.CurrentRange.MaxValue.Value;
            var min = this.CurrentRange.MinValue.Value;
            var minValue = ComputeStart();
            var maxValue = ComputeEnd();
            // A zero-width CurrentRange would divide by zero below, so every input goes to one
            // fixed fraction of the way from start to end.
            if (max == min)
            {
                return (maxValue - minValue) / ChartDataLoader.GetDoubleValue(16) + minValue;
            }
            // Linear interpolation. With CurrentRange 0..50, start 10 and end 90, the value 25
            // maps to 80/50*25 + 10 = 50.
            return (maxValue - minValue) / (max - min) * (value.Value - min) + minValue;
        }

        /// <summary>
        /// 加载规范化的处理。
        /// </summary>
        protected override void OnRefresh()
        {
            // The order matters: the endpoints and RangeStart/RangeEnd have to be in place before
            // the subclass's Initialize uses them.
            LoadRangeLimits();
            this.NormalizeDomain();
            this.Initialize();
        }
        /// <summary>
        /// 读取值域的起点和终点。
        /// </summary>
        protected void LoadRangeLimits()
        {
            var range = this._getRange();
            // A range that does not hold exactly two entries leaves the previous endpoints in
            // place.
            if(range.Count==2)
            {
                // Reversal swaps the endpoints here, so the compute methods only need to compare
                // rangeFrom and rangeTo and never check the reversed flag.
                if (this._getReversed())
                {
                    this.rangeFrom = range[1];
                    this.rangeTo = range[0];
                }
                else
                {
                    this.rangeFrom = range[0];
                    this.rangeTo = range[1];
                }
            }
        }

        /// <summary>
        /// 计算坐标轴定义域。
        /// </summary>
        protected virtual void NormalizeDomain()
        {
            // Only the first two domain entries are read, and the code assumes the domain has at
            // least two.
            var domain = this._getDomain();
            double? v0 = domain[0];
            double? v1 = domain[1];
            if (v0 == null && v1 == null)
            {
                v0 = v1 = 0.0;
            }
            else if (DoubleHelper.isNaN(v0) && DoubleHelper.isNaN(v1))
            {
                // If only one side is NaN, that NaN is carried into RangeStart or RangeEnd
                // unchanged.
                v0 = v1 = 0.0;
            }
            else if (v0 == null)
            {
                // A one-sided domain collapses to a single point. For example, [null, 7] becomes
                // 7..7, which later takes the zero-width branch in value().
                v0 = v1;
            }
            else if (v1 == null)
            {
                v1 = v0;
            }
            this.RangeStart = v0.Value;
            this.RangeEnd = v1.Value;
        }

        /// <summary>
        /// 由子类定义对值域的处理。
        /// </summary>
        protected abstract void Initialize();
    }
}
