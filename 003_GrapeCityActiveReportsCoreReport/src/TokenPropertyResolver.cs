/*
 * Builds legend values for a chart point from its field encodings: either a named field among the
 * aggregated encodings, or the color, shape or size encoding from the plot definition. Label,
 * Value and AggregateName wrap the field label, the point's aggregate value or the aggregate name
 * in a FormattedValue that uses the given formatter. Only the color lookup also answers
 * LegendColor, which it returns as a FillValue. An unknown property, a missing value, an unmatched
 * descriptor kind or a non-Discrete legend type gives null, which lets callers such as
 * FieldTokenResolver fall back.
 */
using LegendVisualType = GrapeCity.DataVisualization.Chart.LegendVisualType;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TokenPropertyResolver
    {
        /// <summary>
        /// Scans the encodings in list order, comparing the field name with an exact,
        /// case-sensitive string match. For Label, Value or AggregateName, the first matching
        /// encoding decides the result, even when that result is null. Any other property falls
        /// through every matching encoding and ends with null after the loop. An empty list also
        /// gives null.
        /// </summary>
        public static IStringFormatter _getTokenProperty(string fieldName, IChartPointView pointView, List<IAggregatedFieldEncoding> encodings, IFormatter formatter, string property)
        {
            using (List<IAggregatedFieldEncoding>.Enumerator enumerator = encodings.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    IAggregatedFieldEncoding encoding = enumerator.Current;
                    if (encoding._getFieldDefinition()._dataField._name == fieldName)
                    {
                        if (property == "Label")
                        {
                            string label = encoding._getFieldDefinition()._label;
                            if (label != null)
                            {
                                return new FormattedValue(label, formatter);
                            }

                            return null;
                        }

                        if (property == "Value")
                        {
                            // Asks the point view for the aggregate of this encoding's data field
                            // under its aggregate kind, so the same token can give different text
                            // for different points.
                            AggregateValue value = pointView._getAggregateValue(encoding._getFieldDefinition()._dataField, encoding._aggregate);
                            if (value != null)
                            {
                                return new FormattedValue(value, formatter);
                            }

                            return null;
                        }

                        if (property == "AggregateName")
                        {
                            // A null aggregate name yields null rather than an empty
                            // FormattedValue.
                            string aggregateName = ValueConverter.AggregateToString(encoding._aggregate);
                            if (aggregateName != null)
                            {
                                return new FormattedValue(aggregateName, formatter);
                            }

                            return null;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Tests the color encoding descriptor against three kinds in order. DataFieldBinding
        /// counts only with a Discrete legend type, while INumericFieldDefinition and
        /// IBinFieldDefinition have no legend type check. A null descriptor matches none of the
        /// tests and gives null.
        /// </summary>
        public static IStringFormatter _getColorFieldProperty(IChartPointView pointView, IFormatter formatter, string property)
        {
            ILegendDescriptor descriptor = pointView._getPlotView()._getDefinition()._getEncodingsDefinition()._getColorEncodingDefinition();
            // The legend type is read only after the type test succeeds. A binding that is not
            // Discrete goes on to the numeric and bin tests, so it is still answered if it also
            // implements one of those interfaces.
            if ((object)descriptor is DataFieldBinding && descriptor._legendVisualType == LegendVisualType.Discrete)
            {
                DataFieldBinding binding = (object)descriptor as DataFieldBinding;
                switch (property)
                {
                    case "Label":
                        string label = binding._getFieldDefinition()._label;
                        if (label != null)
                        {
                            return new FormattedValue(label, formatter);
                        }

                        return null;
                    case "Value":
                        AggregateValue value = pointView._getAggregateValue(binding._getFieldDefinition()._dataField, binding._aggregate);
                        if (value != null)
                        {
                            return new FormattedValue(value, formatter);
                        }

                        return null;
                    case "AggregateName":
                        string aggregateName = ValueConverter.AggregateToString(binding._aggregate);
                        if (aggregateName != null)
                        {
                            return new FormattedValue(aggregateName, formatter);
                        }

                        return null;
                    // LegendColor comes from the point view, not from the descriptor, so every
                    // descriptor kind gives the same color for a given point.
                    case "LegendColor":
                        IColor color = pointView._getLegendColor();
                        if (color != null)
                        {
                            return new FillValue(color);
                        }

                        return null;
                }

                // Any other property for a Discrete binding stops here without trying the numeric
                // or bin branches.
                return null;
            }

            if ((object)descriptor is INumericFieldDefinition)
            {
                INumericFieldDefinition numeric = (object)descriptor as INumericFieldDefinition;
                switch (property)
                {
                    case "Label":
                        string label = numeric._getFieldDefinition()._label;
                        if (label != null)
                        {
                            return new FormattedValue(label, formatter);
                        }

                        return null;
                    case "Value":
                        // This is the same aggregate lookup as the binding branch, but it uses the
                        // numeric definition's own field and aggregate kind.
                        AggregateValue value = pointView._getAggregateValue(numeric._getFieldDefinition()._dataField, numeric._aggregate);
                        if (value != null)
                        {
                            return new FormattedValue(value, formatter);
                        }

                        return null;
                    case "AggregateName":
                        string aggregateName = ValueConverter.AggregateToString(numeric._aggregate);
                        if (aggregateName != null)
                        {
                            return new FormattedValue(aggregateName, formatter);
                        }

                        return null;
                    case "LegendColor":
                        IColor color = pointView._getLegendColor();
                        if (color != null)
                        {
                            return new FillValue(color);
                        }

                        return null;
                }

                return null;
            }

            // This branch has no return after its switch, so an unknown property falls out to the
            // final null.
            if ((object)descriptor is IBinFieldDefinition)
            {
                IBinFieldDefinition bin = (object)descriptor as IBinFieldDefinition;
                switch (property)
                {
                    case "Label":
                        string label = bin._getFieldDefinition()._label;
                        if (label != null)
                        {
                            return new FormattedValue(label, formatter);
                        }

                        return null;
                    case "Value":
                        AggregateValue value = pointView._getAggregateValue(bin._getFieldDefinition()._dataField, bin._aggregate);
                        if (value != null)
                        {
                            return new FormattedValue(value, formatter);
                        }

                        return null;
                    case "AggregateName":
                        string aggregateName = ValueConverter.AggregateToString(bin._aggregate);
                        if (aggregateName != null)
                        {
                            return new FormattedValue(aggregateName, formatter);
                        }

                        return null;
                    case "LegendColor":
                        IColor color = pointView._getLegendColor();
                        if (color != null)
                        {
                            return new FillValue(color);
                        }

                        return null;
                }
            }

            return null;
        }

        /// <summary>
        /// For the shape encoding, a DataFieldBinding with a non-Discrete legend type returns null
        /// at once. No other descriptor kind is tried, and LegendColor is not answered.
        /// </summary>
        public static IStringFormatter _getShapeFieldProperty(IChartPointView pointView, IFormatter formatter, string property)
        {
            ILegendDescriptor descriptor = pointView._getPlotView()._getDefinition()._getEncodingsDefinition()._getShapeEncodingDefinition();
            if ((object)descriptor is DataFieldBinding)
            {
                DataFieldBinding binding = (object)descriptor as DataFieldBinding;
                if (descriptor._legendVisualType != LegendVisualType.Discrete)
                {
                    return null;
                }

                switch (property)
                {
                    case "Label":
                        string label = binding._getFieldDefinition()._label;
                        if (label != null)
                        {
                            return new FormattedValue(label, formatter);
                        }

                        return null;
                    case "Value":
                        // The aggregate comes from the point view for the shape binding's data
                        // field and aggregate kind.
                        AggregateValue value = pointView._getAggregateValue(binding._getFieldDefinition()._dataField, binding._aggregate);
                        if (value != null)
                        {
                            return new FormattedValue(value, formatter);
                        }

                        return null;
                    case "AggregateName":
                        string aggregateName = ValueConverter.AggregateToString(binding._aggregate);
                        if (aggregateName != null)
                        {
                            return new FormattedValue(aggregateName, formatter);
                        }

                        return null;
                }
            }

            // Reached for a non-binding descriptor, a null descriptor, or a property other than
            // the three handled.
            return null;
        }

        /// <summary>
        /// Answers only an INumericFieldDefinition size encoding with a Discrete legend type. A
        /// numeric size encoding with any other legend type gives null for every property, and
        /// LegendColor is never answered here.
        /// </summary>
        public static IStringFormatter _getSizeFieldProperty(IChartPointView pointView, IFormatter formatter, string property)
        {
            ILegendDescriptor descriptor = pointView._getPlotView()._getDefinition()._getEncodingsDefinition()._getSizeEncodingDefinition();
            if ((object)descriptor is INumericFieldDefinition)
            {
                INumericFieldDefinition numeric = (object)descriptor as INumericFieldDefinition;
                if (descriptor._legendVisualType != LegendVisualType.Discrete)
                {
                    return null;
                }

                switch (property)
                {
                    case "Label":
                        string label = numeric._getFieldDefinition()._label;
                        if (label != null)
                        {
                            return new FormattedValue(label, formatter);
                        }

                        return null;
                    case "Value":
                        // The aggregate comes from the point view for the size definition's data
                        // field and aggregate kind.
                        AggregateValue value = pointView._getAggregateValue(numeric._getFieldDefinition()._dataField, numeric._aggregate);
                        if (value != null)
                        {
                            return new FormattedValue(value, formatter);
                        }

                        return null;
                    case "AggregateName":
                        string aggregateName = ValueConverter.AggregateToString(numeric._aggregate);
                        if (aggregateName != null)
                        {
                            return new FormattedValue(aggregateName, formatter);
                        }

                        return null;
                }
            }

            // Reached for a descriptor that is not numeric, a null descriptor, or a property other
            // than Label, Value and AggregateName.
            return null;
        }
    }
}
