namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Fallback layout of the radial coordinate system views whose axes run forward and mirrored: the radar
    /// layout, for any radial cartesian view that falls back to it (whatever its plot type).
    /// </summary>
    internal class ForwardAxisLayout : RadarCoordinateSystemLayout
    {
        protected override IRadialAxisTraversal FilterView(ICoordinateSystemView view)
        {
            return view is ICartesianCoordinateSystem && view is IRadialAxisTraversal ? view as IRadialAxisTraversal : null;
        }
    }
}
