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
        number
    }
}
