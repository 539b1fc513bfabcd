/*
 * Date units from year to millisecond; Year is the zero value.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum DateMode
    {
        Year,
        Month,
        Day,
        Week,
        Hour,
        Minute,
        Second,
        MilliSecond
    }
}
