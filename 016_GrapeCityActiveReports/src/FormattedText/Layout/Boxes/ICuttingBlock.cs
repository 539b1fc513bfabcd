namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// Content that can be cut between pages: where at or above a position (twips) a cut falls between lines.
    /// </summary>
    public interface ICuttingBlock
    {
        float CalcCut(float position);
    }
}
