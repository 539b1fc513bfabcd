/*
 * Backs a linear color legend that is driven by one numeric field definition. It turns each chart
 * point's aggregated value into a color through a gradient color scale. It also exposes what
 * legend views read: the tick values, minimum, maximum, display format, color iterator and value
 * color provider. Points are colored through _getColorByPoint and the drawing gradient comes from
 * _linearColor. queryInterface answers "LegendType" with this object only when the legend type
 * check passes.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartDefinitionContext : LegendBase<INumericFieldDefinition>, ILinearColorLegend, ILegend, IInterfaceQuery, IColorIteratorBuilderHost
    {
        /// <summary>
        /// The constructor sets this once to a gradient scale with no bounds, and the private
        /// setter stops outside code from replacing it.
        /// </summary>
        private IColorScale linearScaleField;

        public IColorScale __linearScale
        {
            get
            {
                return this.linearScaleField;
            }
            private set
            {
                this.linearScaleField = value;
            }
        }

        /// <summary>
        /// Both bounds stay null until a caller assigns them, because the constructor never sets
        /// them, and _minimum and _maximum return them as they stand.
        /// </summary>
        private double? minimumField;

        public double? __minimum
        {
            get
            {
                return this.minimumField;
            }
            set
            {
                this.minimumField = value;
            }
        }

        private double? maximumField;

        public double? __maximum
        {
            get
            {
                return this.maximumField;
            }
            set
            {
                this.maximumField = value;
            }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns a list.
        /// </summary>
        private System.Collections.Generic.List<double> ticksField;

        public System.Collections.Generic.List<double> __ticks
        {
            get
            {
                return this.ticksField;
            }
            set
            {
                this.ticksField = value;
            }
        }

        public ChartDefinitionContext(INumericFieldDefinition __owner)
            : base(__owner)
        {
            // The scale gets two null bounds and does not take its bounds from __minimum or
            // __maximum.
            this.__linearScale = new GradientColorScale(default(double?), default(double?));
        }

        protected override ILegendInitializer CreateInitializer()
        {
            return new LinearLegendUpdater(this, this.definition);
        }

        public System.Collections.Generic.List<double> _ticks()
        {
            return ArrayExtensions.slice<double>(this.__ticks);
        }

        public IColor _getColorByPoint(IChartPointView dataPointKey)
        {
            INumericFieldDefinition definition = this.definition;
            if (definition != null)
            {
                // The point is asked for the aggregate of the definition's data field, using the
                // definition's aggregate, and a point whose value comes back null gets no color.
                double? number = (double?)dataPointKey._getAggregateValue(definition._getFieldDefinition()._dataField, definition._aggregate);
                if (number.HasValue)
                {
                    // Only the color part of the scaled result is used, wrapped in a ChartColor.
                    var scaled = this._linearScale()._scaleValue(number.Value);
                    return new ChartColor(scaled.color);
                }
            }
            // Null means no color and is returned when there is no definition or the point has no
            // aggregate value.
            return null;
        }

        public ILinearGradient _linearColor(double degree)
        {
            // The degree passed in sets the gradient's direction, and the linear scale's range
            // supplies its colors.
            return LinearGradient._fromDegree(degree, this._linearScale()._getRange());
        }

        public double? _minimum()
        {
            return this.__minimum;
        }

        public double? _maximum()
        {
            return this.__maximum;
        }

        public IColorIterator _getColorIterator(IPlotView2 chart)
        {
            // The plot definition's iterator wins, and the chart's own iterator is used only when
            // the plot has none.
            var colorIterator = this.definition._getPlotDefinition()._getColorIterator();
            if (colorIterator == null)
            {
                colorIterator = chart._colorIterator;
            }
            return colorIterator;
        }

        public IValueColorProvider _getColorProvider()
        {
            return this.definition._getPlotDefinition()._valueColorProvider;
        }

        public IColorScale _linearScale()
        {
            return this.__linearScale;
        }

        public string _format()
        {
            return this.definition._format;
        }

        public override IInterfaceQuery queryInterface(string type)
        {
            if (type == "LegendType")
            {
                // This object is returned only when the check against the legend type from
                // ChartDataLoader.GetIntValue(0) passes; otherwise, and for any other query
                // string, the base class answers.
                if (LegendTypeChecker._isType(this, (GrapeCity.DataVisualization.Options.LegendType)ChartDataLoader.GetIntValue(0)))
                {
                    return this;
                }
            }
            return base.queryInterface(type);
        }
    }
}
