/*
 * Five positions: Near, Outside, Auto, Left and Inside; Near is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum BELROVANPosition
    {
        Near,
        Outside,
        Auto,
        Left,
        Inside
    }
}
