/*
 * Turns an encoding definition and optional axis options into a dimension. The dimension holds a
 * value series definition (the encoding, its data field definitions and a scale type) plus a title
 * when the encoding supplies a label. build takes the scale type from the axis option if one is
 * set, otherwise from _getDefaultScaleType. It then forces Ordinal for category encodings without
 * a date mode, and turns Linear into DateTime when the X field holds dates. _getDataFieldDefs
 * picks the fields by encoding kind and throws a type error when no kind applies.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using _DataFieldType = GrapeCity.DataVisualization.Options.DataType;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class ScaleModelBuilder
    {
        /**
         * @param domainModel
         * @param axisOption
         */
        public IDimension build(EncodingDefinition domainModel, IAxis2 axisOption)
        {
            // A null encoding yields an untitled dimension with an empty linear series instead of
            // an error.
            if (domainModel == null)
            {
                return new Dimension2(new ValueSeriesDefinition(null, new List<IDataFieldDefinition>(), ValueScaleType.Linear), null);
            }
            string _title = null;
            if (domainModel is IEncodingLabelSource)
            {
                _title = (domainModel as IEncodingLabelSource)._getLabel();
            }
            // The field lookup runs before the scale type is chosen, so an encoding with no usable
            // fields throws here even when the axis option sets a type.
            List<IDataFieldDefinition> _dataFieldDefs = _getDataFieldDefs(domainModel);
            ValueScaleType? _axisType = null;
            // A scale type set explicitly on the axis option takes precedence over the default
            // derived from the encoding.
            if (axisOption != null && axisOption.scale != null && axisOption.scale.type != null)
                _axisType = axisOption.scale.type;
            else
                _axisType = _getDefaultScaleType(domainModel);
            ValueScaleType _scaleType = _axisType.Value;

            //Bug 218011: we need to add the axis Type because if the the user class 
            //has defined an axisType, then use that one, else use the default one.

            if (domainModel is ICategoryEncodingDefinition)
            {
                // A category encoding without a date mode ends up Ordinal even if the axis option
                // asked for Linear or DateTime.
                if ((domainModel as ICategoryEncodingDefinition)._dateMode == null)
                    _scaleType = ValueScaleType.Ordinal;
            }

            if (_scaleType == ValueScaleType.Linear)
            {
                // Example: an X field encoding whose X field is a date, set to Linear by the axis
                // option, ends up DateTime.
                var _allBubbleModel = domainModel is IXFieldEncoding ? domainModel as IXFieldEncoding : null;
                if (_allBubbleModel != null && _allBubbleModel._getXDataFieldDefinition() != null && _allBubbleModel._getXDataFieldDefinition()._dataField._type() == _DataFieldType._Date)
                    _scaleType = ValueScaleType.DateTime;
            }
            return new Dimension2(new ValueSeriesDefinition(domainModel, _dataFieldDefs, _scaleType), _title);
        }

        /**
         * @param domainModel
         */
        public static ValueScaleType _getDefaultScaleType(EncodingDefinition domainModel)
        {
            // Checks run in a fixed order and the first match wins: category, X data field,
            // aggregated value, range, then X field. Anything that none of them claims is Ordinal.
            if (domainModel is ICategoryEncodingDefinition)
            {
                var _categoryModel = domainModel as ICategoryEncodingDefinition;
                // Example: a category with a date mode and no sort definition is DateTime; adding
                // a sort definition makes it Ordinal.
                if (_categoryModel._dateMode != null && _categoryModel._sortDefinition == null)
                    return ValueScaleType.DateTime;
                else
                    return ValueScaleType.Ordinal;
            }
            var _allBarModel = domainModel is IXDataFieldEncoding ? domainModel as IXDataFieldEncoding : null;
            // Any field type other than string or boolean gives Linear here, and that includes a
            // date field.
            if (_allBarModel != null && _allBarModel._getDataFieldDefinition() != null && _allBarModel._getDataFieldDefinition()._dataField._type() != _DataFieldType._String && _allBarModel._getDataFieldDefinition()._dataField._type() != _DataFieldType._Boolean)
                return ValueScaleType.Linear;
            var _allColumnModel = domainModel is IAggregatedValueEncoding ? domainModel as IAggregatedValueEncoding : null;
            if (_allColumnModel != null && _allColumnModel._getDataFieldDefinition() != null)
            {
                // String and boolean fields stay categorical only when their aggregate is None.
                // With any other aggregate the result is Linear, and a categorical field falls
                // through to the later checks.
                bool _isCategorical = (_allColumnModel._getDataFieldDefinition()._dataField._type() == _DataFieldType._String || _allColumnModel._getDataFieldDefinition()._dataField._type() == _DataFieldType._Boolean) && _allColumnModel._getAggregate() == Aggregate.None;
                if (!_isCategorical)
                    return ValueScaleType.Linear;
            }
            var _allRangeModel = domainModel is IRangeValueEncoding ? domainModel as IRangeValueEncoding : null;
            // A range encoding is Linear whatever its field types are.
            if (_allRangeModel != null)
                return ValueScaleType.Linear;
            var _allBubbleModel = domainModel is IXFieldEncoding ? domainModel as IXFieldEncoding : null;
            if (_allBubbleModel != null && _allBubbleModel._getXDataFieldDefinition() != null)
            {
                // Dates are tested before the string and boolean test, so a date X field gives
                // DateTime rather than Linear.
                if (_allBubbleModel._getXDataFieldDefinition()._dataField._type() == _DataFieldType._Date)
                    return ValueScaleType.DateTime;
                if (_allBubbleModel._getXDataFieldDefinition()._dataField._type() != _DataFieldType._String && _allBubbleModel._getXDataFieldDefinition()._dataField._type() != _DataFieldType._Boolean)
                    return ValueScaleType.Linear;
            }
            return ValueScaleType.Ordinal;
        }

        /**
         * @param domainModel
         */
        private List<IDataFieldDefinition> _getDataFieldDefs(EncodingDefinition domainModel)
        {
            // Category encodings return their _dataFieldDefinitions list without any check on it.
            if (domainModel is ICategoryEncodingDefinition)
                return (domainModel as ICategoryEncodingDefinition)._dataFieldDefinitions;
            if (domainModel is IXDataFieldEncoding)
            {
                var _barModel = domainModel as IXDataFieldEncoding;
                // An X data field encoding with no field definition falls through to the checks
                // below rather than failing here.
                if (_barModel._getDataFieldDefinition() != null)
                {
                    return new List<IDataFieldDefinition>() { _barModel._getDataFieldDefinition() };
                }
            }
            if (domainModel is IXFieldEncoding)
            {
                var _allBubbleModel = domainModel as IXFieldEncoding;
                if (_allBubbleModel._getXDataFieldDefinition() != null)
                {
                    return new List<IDataFieldDefinition>() { _allBubbleModel._getXDataFieldDefinition() };
                }
            }
            if (domainModel is IAggregatedValueEncoding)
            {
                var _columnModel = domainModel as IAggregatedValueEncoding;
                if (_columnModel._getDataFieldDefinition() != null)
                {
                    return new List<IDataFieldDefinition>() { _columnModel._getDataFieldDefinition() };
                }
            }
            if (domainModel is IRangeValueEncoding)
            {
                var _rangeChartModel = domainModel as IRangeValueEncoding;
                // A range encoding is accepted when its lower field is set. The upper field is
                // added after it without a check.
                if (_rangeChartModel._lowerFieldDefinition != null)
                {
                    return new List<IDataFieldDefinition>() { _rangeChartModel._lowerFieldDefinition, _rangeChartModel._upperFieldDefinition };
                }
            }
            // Reached when no branch matched. One example is an X data field encoding without a
            // field definition that implements none of the other handled interfaces.
            throw new ChartFormatException(ErrorCode.TypeError);
        }
    }
}
