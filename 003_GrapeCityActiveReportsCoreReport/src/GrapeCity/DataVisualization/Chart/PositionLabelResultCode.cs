/*
 * Outcome of placing a label: Success, Overlapped or Failed; Success is zero.
 */
namespace GrapeCity.DataVisualization.Chart
{
    public enum PositionLabelResultCode
    {
        Success,
        Overlapped,
        Failed
    }
}
