/*
 * Named values numbered from zero in declaration order; Pixel, PIXEL and pixel are three distinct
 * members, as is Pixels, so a match on one spelling misses the others.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ValueOptionType
    {
        Pixel,
        NUMBER,
        TIMESTAMP,
        Percentage,
        Auto,
        percentage,
        PIXEL,
        FRATIO,
        pixel,
        Percent,
        HeaderFooterWidthCalc,
        Number,
        NumberPixelPercentageCalc,
        Keyword,
        Constant,
        Fix,
        Value,
        Pixels
    }
}
