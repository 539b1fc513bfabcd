/*
 * Represents one dimension's axis in a parallel plot, built on a linear scale. _initScale collects
 * the dimension's non-null values and takes their minimum and maximum. Fixed min or max options
 * can replace those bounds, and the lower end is then padded before the result becomes the scale's
 * domain. _format prefers the axis option's format and otherwise uses the format of the category
 * value's data field.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
using AxisBoundarySettings = GrapeCity.DataVisualization.Options.ValueOptionType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DimensionAxis2 : ParallelAxisBase, IAxisView2, IView, IInterfaceQuery
    {
        private readonly string groupName = TextResources.DecodeText("", 59621);
        private readonly ICategoryValue categoryValue;
        private readonly IDimension dimension;
        public ICategoryValue _getCategoryValue()
        {
            return categoryValue;
        }
        public IParallelPlotView _parallelPlotView()
        {
            return base.Owner as IParallelPlotView;
        }
        public override string _format()
        {
            string text = (((_option().format != null) ? 1 : 0) != 0) ? _option().format.value : null;
            // A format option whose value is null also falls through to the data field's format.
            if ((((text != null) ? 1 : 0) == 0))
            {
                return categoryValue._getDataFieldDefinition()._format;
            }
            return text;
        }
        protected override string GroupName()
        {
            return groupName;
        }
        public DimensionAxis2(IParallelPlotView plotView, IAxis2 option, ICategoryValue categoryValue, IDimension dimension) :
            base(plotView, option, new LinearScale(new ValueAxisScale(), null))
        {
            this.dimension = dimension;
            this.categoryValue = categoryValue;
        }
        /// <summary>
        /// Returns no location in this class; only an override supplies one.
        /// </summary>
        public virtual IPoint _toLocation(AggregateValue value)
        {
            return null;
        }

        public virtual void _initScale()
        {
            IDimension dimension = this.dimension;
            double? num = null;
            double? num2 = null;
            IAxisScale2 axisScale = _scale();
            if (dimension != null)
            {
                // Only values that are present are collected; if none are, the data range stays
                // unset and only fixed bounds can supply it.
                List<double> list = new List<double> { };
                foreach (IDimensionValue dimensionValue in dimension._dimensionValues())
                {
                    if ((((dimensionValue._value() != null) ? 1 : 0) != 0))
                    {
                        ArrayExtensions.Push(list, (dimensionValue._value()).Value);
                    }
                }
                if ((list.Count > 0))
                {
                    num = new double?(MathHelpers._findMinValue(list));
                    num2 = new double?(MathHelpers._findMaxValue(list));
                }
            }
            Dimension min = _option().min;
            if ((((min != null) ? 1 : 0) != 0))
            {
                // A bound counts only when its type is Fix; any other type leaves the data-derived
                // value in place.
                if (min.type == AxisBoundarySettings.Fix)
                {
                    num = new double?(min.value);
                }
            }
            Dimension max = _option().max;
            if ((((max != null) ? 1 : 0) != 0))
            {
                if (max.type == AxisBoundarySettings.Fix)
                {
                    num2 = new double?(max.value);
                }
            }
            double num3 = (((num2 == null) ? 1 : 0) == 0) ? (num2).Value : 0;
            double num4 = (((num == null) ? 1 : 0) == 0) ? (num).Value : 0;
            // The lower bound is pushed down by a fraction of the range, even when it came from a
            // fixed min, with a missing bound counted as 0. For example, with data from 10 to 50
            // the new lower bound is 10 minus 40 times that factor.
            num = new double?(num4 - ((num3 - num4) * ChartDataLoader.GetDoubleValue(34)));
            List<double?> list2;
            // A padded lower bound of zero or below is replaced by 0, so the domain never starts
            // below 0. The upper entry is num2 as is, and it is null when neither the data nor a
            // fixed max supplied one.
            if (num > 0)
            {
                list2 = new List<double?> { num, num2 };
            }
            else
            {
                list2 = new List<double?> { 0, num2 };
            }
            axisScale._setDomain(list2);
        }
        public IDimension _getDimension()
        {
            return dimension;
        }
    }
}
