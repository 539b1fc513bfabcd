/*
 * Base for option validators: subclasses implement validate, and ReportErrors checks the validator
 * object, or else the constructor default, to decide whether a problem throws a ChartException2 or
 * is ignored. ValidateBounds builds on it to report dimension values against optional bounds.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ValidatorBase<T0>
    {
        protected readonly bool defaultStrictMode;

        public abstract T0 validate(T0 value, string path, object validator);

        public ValidatorBase(bool strictMode = true)
        {
            defaultStrictMode = strictMode;
        }

        protected T ReportErrors<T>(T value, string path, object validator, ErrorCode code, params object[] args)
        {
            // A validator that implements IStrictModeOption with a non-null flag overrides the
            // default.
            var strictMode = GetStrictMode(validator);

            if (strictMode == null)
                strictMode = defaultStrictMode;
            // In non-strict mode the value is returned unchanged instead of being reported.
            if (!strictMode.Value)
                return value;

            var arr = new List<object>();
            // The offending value comes first in the exception arguments, followed by args in
            // order.
            arr.Add(value);
            foreach (var arg in args)
            {
                arr.Add(arg);
            }

            throw new ChartException2(code, arr.ToArray());
        }

        protected bool? GetStrictMode(object validator)
        {
            if (validator is IStrictModeOption)
            {
                return ((IStrictModeOption)validator)._strictMode;
            }
            return null;
        }

        // 限制数字范围
        protected void ValidateBounds(
            Dimension val, bool isFill, string path, object validator,
            double? min = null, double? max = null)
        {
            if (isFill)
            {
                // The option value is reported when it is present, and the numeric value
                // otherwise.
                object actualValue = val.option().HasValue ? (object)val.option() : val.value;
                if (min != null && val.value < min)
                {
                    ReportErrors(actualValue, path, validator, ErrorCode.OptionShapeFillTransparencyMin, min);
                    return;
                }

                if (max != null && val.value > max)
                {
                    ReportErrors(actualValue, path, validator, ErrorCode.OptionShapeFillTransparencyMax, max);
                    return;
                }

                // A value inside both bounds also reaches this report, so in strict mode every
                // fill call throws one of the three codes.
                ReportErrors(actualValue, path, validator, ErrorCode.UnexpectedValue);
                return;
            }

            // Non-fill dimensions report their type, passed through EnumHelpers._enumValueToString
            // with ValueOptionType.
            ReportErrors(EnumHelpers._enumValueToString(val.type, typeof(ValueOptionType)), path, validator,
                ErrorCode.UnexpectedValue);
        }
    }
}
