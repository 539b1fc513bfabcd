/*
 * Converts one JSON element into an IColorOption for color properties. JSON null and empty strings
 * give null. Other strings go to ColorOptionParser._toColorOptionFromString, and objects go to
 * _toColorOptionFromObject. Any other element kind, or a failed parse, calls ThrowConversionError
 * with the error code from GetIntValue(17).
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ColorOptionConverter : CollectionJsonConverter<IColorOption>
    {
        public ColorOptionConverter(bool clone) : 
            base(clone)
        {
        }

        public override IColorOption _fromJson(JsonElement e, ExpressionOptions _options)
        {
            if (JsonElementReader.IsNull(e))
                return null;

            if (JsonElementReader.IsString(e))
            {
                var str = JsonElementReader.GetText(e);
                if (EnumHelpers._isNullOrEmptyString(str))
                {
                    return null;
                }
                // A string that parses gets the source element recorded through _setOption before
                // it is returned.
                IColorOption color = ColorOptionParser._toColorOptionFromString(str, _options);
                if (color != null)
                {
                    ((OptionBase)color)._setOption(e);
                    return color;
                }
                else
                {
                    ThrowConversionError(e, _options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    return null;
                }
            }
            else if (JsonElementReader.IsObject(e))
            {
                var obj = ColorOptionParser._toColorOptionFromObject(e, _options);
                if (obj != null)
                {
                    // A parsed object whose type equals GetIntValue(3) is cast to IColorValue. If
                    // its color is null, the converter returns null, so such an object reads the
                    // same as JSON null.
                    if ((int)obj.type == ChartDataLoader.GetIntValue(3))
                    {
                        if (((IColorValue)obj).color == null)
                        {
                            return null;
                        }
                    }
                    return obj;
                }
                else
                {
                    ThrowConversionError(e, _options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    return null;
                }
            }
            else
            {
                // Numbers, booleans, arrays and any other element kind reach this branch.
                ThrowConversionError(e, _options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                return null;
            }
        }
    }
}
