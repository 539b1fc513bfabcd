/*
 * Value types. _Date, _String and _Boolean are aliases that share the values of Date, String and
 * Boolean, while number is a value separate from Number.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum DataType
    {
        Number,
        Currency,
        DateTime,
        Date,
        Decimal,
        Boolean,
        number,
        String,
        _Date = Date,
        _String = String,
        _Boolean = Boolean
    }
}
