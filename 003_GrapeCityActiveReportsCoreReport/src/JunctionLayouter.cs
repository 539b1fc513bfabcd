/*
 * Computes a junction point from a transform matrix and the point's attachment information.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface JunctionLayouter
    {
        IPoint _getJunction(IMatrix transform, PointAttachmentInfo attachmentInfo);
    }
}
